/*
 * Builds a contact form whose destination list comes from configuration entries fetched from the
 * REST service, then emails the completed form over SMTP. The constructor waits for the
 * configuration query and keeps up to three entries whose keys contain CAT_CONTACTO1,
 * CAT_CONTACTO2 and CAT_CONTACTO3. It fills the picker from them, using Valor1 or Valor2 depending
 * on the app language. All controls are locals captured by the send button's handler, which
 * validates the fields, maps the chosen picker index to an entry's Valor3 as the recipient and
 * composes the message. The handler then runs SendMail on a worker thread while the indicator
 * spins and the button is disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Catalogo.Resx;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;
using System.Net;
using Microsoft.WindowsAzure.Storage.Core;
using Catalogo.Models;
using System.Net.Mail;
using System.Threading.Tasks;
using Catalogo.Data;
using Catalogo.Utils;

namespace Catalogo.Views
{
    public partial class ContactPage : ContentPage
    {
        public ContactPage()
        {
            #region Processes
            #region PAGE
            //Ponemos el titlePage
            this.Title = AppResources.ContactoTitle;

            this.BackgroundColor = Color.White;

            //Creamos el activityindicator
            ActivityIndicator activityIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.End,
                Color = Color.FromHex("#FF9900"),
                IsRunning = false
            };
            #endregion

            //Obtenemos los datos del webservice
            // Task.Run lets the query resume off this thread; a failed query leaves the list empty.
            List<Configuracion> config = Task.Run(() => consultaConfiguracion(1)).Result ?? new List<Configuracion>();
            // Find returns the first entry whose key contains the text, or null when none does.
            // Because this is a substring match, a key such as CAT_CONTACTO10 would also match
            // CAT_CONTACTO1.
            Configuracion cont1 = config.Find(x => x.Llave.Contains("CAT_CONTACTO1"));
            Configuracion cont2 = config.Find(x => x.Llave.Contains("CAT_CONTACTO2"));
            Configuracion cont3 = config.Find(x => x.Llave.Contains("CAT_CONTACTO3"));

            Grid gridDatos = new Grid
            {
                ColumnSpacing = 5,
                RowSpacing = 5
            };

            //Row1
            gridDatos.Children.Add(new Label
            {
                Text = AppResources.ContactoLblDestino,
                Style = (Style)Application.Current.Resources["labelBoldDetalleProductoStyle"]
            }, 0, 0);
            Picker cboDepto = new Picker
            {
                Style = (Style)Application.Current.Resources["pickerStyle"],
                Title = AppResources.ContactoCboDestino
            };

            // Items are added only for entries that were found. The send handler maps indexes 0, 1
            // and 2 to cont1, cont2 and cont3, so that mapping lines up when all three entries
            // exist.
            if (AppResources.GenLang == "es")
            {
                if (cont1 != null) cboDepto.Items.Add(cont1.Valor1);
                if (cont2 != null) cboDepto.Items.Add(cont2.Valor1);
                if (cont3 != null) cboDepto.Items.Add(cont3.Valor1);
            }
            else
            {
                if (cont1 != null) cboDepto.Items.Add(cont1.Valor2);
                if (cont2 != null) cboDepto.Items.Add(cont2.Valor2);
                if (cont3 != null) cboDepto.Items.Add(cont3.Valor2);
            }

            gridDatos.Children.Add(cboDepto, 1, 0);
            //Row2
            gridDatos.Children.Add(new Label
            {
                Text = AppResources.ContactoLblNombre,
                Style = (Style)Application.Current.Resources["labelBoldDetalleProductoStyle"]
            }, 0, 1);
            Entry txtNombre = new Entry
            {
                Style = (Style)Application.Current.Resources["entryStyle"],
                Placeholder = AppResources.ContactoCboNombre,
                PlaceholderColor = Color.FromHex("#9E9E9E"),
                HeightRequest = 30
            };
            // The name is limited by a length behavior set to 50. City, email and comments use 30,
            // 100 and 200.
            txtNombre.Behaviors.Add(new Utils.MaxLengthEntryValidationBehavior { MaxLength = 50 });
            gridDatos.Children.Add(txtNombre, 1, 1);
            //Row3
            gridDatos.Children.Add(new Label
            {
                Text = AppResources.ContactoLblCiudad,
                Style = (Style)Application.Current.Resources["labelBoldDetalleProductoStyle"]
            }, 0, 2);
            Entry txtCiudad = new Entry
            {
                Style = (Style)Application.Current.Resources["entryStyle"],
                Placeholder = AppResources.ContactoCboCiudad,
                PlaceholderColor = Color.FromHex("#9E9E9E"),
                HeightRequest = 30
            };
            txtCiudad.Behaviors.Add(new Utils.MaxLengthEntryValidationBehavior { MaxLength = 30 });
            gridDatos.Children.Add(txtCiudad, 1, 2);
            //Row4
            gridDatos.Children.Add(new Label
            {
                Text = AppResources.ContactoLblCorreo,
                Style = (Style)Application.Current.Resources["labelBoldDetalleProductoStyle"]
            }, 0, 3);
            Entry txtCorreo = new Entry
            {
                Style = (Style)Application.Current.Resources["entryStyle"],
                Placeholder = AppResources.ContactoCboCorreo,
                PlaceholderColor = Color.FromHex("#9E9E9E")
            };
            txtCorreo.Behaviors.Add(new Utils.MaxLengthEntryValidationBehavior { MaxLength = 100 });
            gridDatos.Children.Add(txtCorreo, 1, 3);
            //Row5
            gridDatos.Children.Add(new Label
            {
                Text = AppResources.ContactoComentarios,
                Style = (Style)Application.Current.Resources["labelBoldDetalleProductoStyle"]
            }, 0, 4);
            Editor txtComentarios = new Editor
            {
                Style = (Style)Application.Current.Resources["editorStyle"]
            };
            txtComentarios.Behaviors.Add(new Utils.MaxLengthEditorValidationBehavior { MaxLength = 200 });
            gridDatos.Children.Add(txtComentarios, 1, 4);
            //Row6
            Button btnEnviar = new Button
            {
                Text = AppResources.ContactoEnviar,
                Style = (Style)Application.Current.Resources["buttonStyle"]
            };
            // The checks run in form order and stop at the first failure, so each tap shows at
            // most one alert. IsNullOrEmpty lets text made only of spaces pass.
            btnEnviar.Clicked += async (sender, args) =>
            {
                #region Validaciones
                if (-1 == cboDepto.SelectedIndex)
                {
                    await DisplayAlert(AppResources.ContactoTitle, AppResources.ContactoAlertDestino, "Ok");
                    return;
                }
                if (string.IsNullOrEmpty(txtNombre.Text))
                {
                    await DisplayAlert(AppResources.ContactoTitle, AppResources.ContactoAlertNombre, "Ok");
                    return;
                }
                if (string.IsNullOrEmpty(txtCiudad.Text))
                {
                    await DisplayAlert(AppResources.ContactoTitle, AppResources.ContactoAlertCiudad, "Ok");
                    return;
                }
                if (string.IsNullOrEmpty(txtCorreo.Text))
                {
                    await DisplayAlert(AppResources.ContactoTitle, AppResources.ContactoAlertCorreo, "Ok");
                    return;
                }
                else
                {
                    // The email format is checked only after the field is known to be non-empty.
                    if (!ValidatorsFactory.IsValidEmail(txtCorreo.Text))
                    {
                        await DisplayAlert(AppResources.ContactoTitle, AppResources.ContactoAlertCorreoInvalido, "Ok");
                        return;
                    }
                }
                if (string.IsNullOrEmpty(txtComentarios.Text))
                {
                    await DisplayAlert(AppResources.ContactoTitle, AppResources.ContactoAlertComentarios, "Ok");
                    return;
                }
                #endregion

                #region Set Data
                //Obtenemos el destino de acuerdo al Depto
                string to = ""; 
                // If the entry mapped to the selected index is null, to stays "". That makes
                // To.Add in SendMail throw, and the send is reported as failed.
                switch (cboDepto.SelectedIndex)
                {
                    case 0:
                        if (cont1 != null) to = cont1.Valor3;
                        break;
                    case 1:
                        if (cont2 != null) to = cont2.Valor3;
                        break;
                    case 2:
                        if (cont3 != null) to = cont3.Valor3;
                        break;
                    case 3:
                        to = "contacto@correo.example";
                        break;
                }

                //Obtenemos el subject
                string subject = ""; 
                // On any platform other than iOS or Android, the subject stays empty.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        subject = "Contacto [Catálogo iOS]";
                        break;
                    case Device.Android:
                        subject = "Contacto [Catálogo Android]";
                        break;
                }

                //Componemos el body del mensaje
                string body = "Destino: " + cboDepto.Items[cboDepto.SelectedIndex] + "\n\n" +
                                "Nombre: " + txtNombre.Text + "\n\n" +
                                "Ciudad: " + txtCiudad.Text + "\n\n" +
                                "Correo: " + txtCorreo.Text + "\n\n" +
                                "Comentarios: " + txtComentarios.Text;
                #endregion

                #region Proceso

                // The busy state is set before the await and restored after it whatever the
                // outcome. With the button disabled, a second tap cannot start another send while
                // one is running.
                activityIndicator.IsRunning = true;
                btnEnviar.IsEnabled = false;
                btnEnviar.Text = AppResources.ContactoEnviando;
                bool emailSent = false;

                // SendMail calls the blocking SmtpClient.Send, so it runs inside Task.Run to keep
                // the UI thread free. emailSent is a captured local that is written on the worker
                // and read only after the await completes.
                await Task.Run(() =>
                {
                    emailSent = SendMail(to, subject, body).Result;
                });

                activityIndicator.IsRunning = false;
                btnEnviar.IsEnabled = true;
                btnEnviar.Text = AppResources.ContactoEnviar;

                //Si se envío correctamente
                if (emailSent)
                {
                    // The result alert appears only after the button has been re-enabled, so the
                    // form is usable again once the alert closes.
                    await DisplayAlert(AppResources.ContactoTitle, AppResources.ContactoAlertCorreoEnviado, "Ok");
                }
                else
                {
                    await DisplayAlert(AppResources.ContactoTitle, AppResources.ContactoAlertFallaCorreo, "Ok");
                }

                // After a failed send the fields keep what was typed, so it can be sent again.
                if (!emailSent) return;

                //Dejamos por default el cboDepto
                cboDepto.SelectedIndex = -1;
                //Limpiamos los campos
                txtNombre.Text = string.Empty;
                txtCiudad.Text = string.Empty;
                txtCorreo.Text = string.Empty;
                txtComentarios.Text = string.Empty;
                #endregion
            };
            // An empty label fills column 0 of the button row. The button and the indicator share
            // cell (1, 5), and the indicator's End alignment places it at the right edge over the
            // button.
            gridDatos.Children.Add(new Label { Text = "" }, 0, 5);
            gridDatos.Children.Add(btnEnviar, 1, 5);
            gridDatos.Children.Add(activityIndicator, 1, 5);

            // The label column is fixed at 110 units, and the input column takes the remaining
            // width.
            gridDatos.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110, GridUnitType.Absolute) });
            gridDatos.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            gridDatos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            gridDatos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            gridDatos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            gridDatos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            // The comments row is 85 units high so the Editor shows several lines. Every other row
            // is 40.
            gridDatos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(85) });
            gridDatos.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            StackLayout stackLayoutDatos = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                Orientation = StackOrientation.Vertical,
                Children = { gridDatos }
            };

            Content = stackLayoutDatos;
            #endregion
        }

        #region Private Methods
        /// <summary>
        /// Builds the message and sends it synchronously, returning true only if Send returns
        /// without throwing. Any exception, such as an empty or malformed to address or a
        /// connection failure, is caught, shown in an alert with its message, and turned into
        /// false.
        /// </summary>
        private async Task<bool> SendMail(string to, string subject, string body)
        {
            try
            {
                MailMessage mail = new MailMessage();
                SmtpClient smtpClient = new SmtpClient(Constantes.SmtpHost);

                mail.From = new MailAddress("avisos@notificaciones.example");
                mail.To.Add(to);
                mail.Subject = subject;
                mail.Body = body;

                // Sets port 25 with EnableSsl and explicit credentials instead of the device's
                // default credentials.
                smtpClient.Port = 25;
                smtpClient.Host = Constantes.SmtpHost;
                smtpClient.EnableSsl = true;
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new NetworkCredential("avisos@notificaciones.example", Constantes.SmtpClave);
                smtpClient.Send(mail);
                return true;
            }
            catch (System.Exception ex)
            {
                // SendMail runs on a worker thread, and alerts may only be shown from the main one.
                await Device.InvokeOnMainThreadAsync(() => DisplayAlert("Failed", ex.Message, "OK"));
                return false;
            }
        }

        /// <summary>
        /// Null when the query fails; the constructor then uses an empty list.
        /// </summary>
        private async Task<List<Models.Configuracion>> consultaConfiguracion(int idAplicacion)
        {
            // Delegates directly to the REST client. Whatever ObtieneConfiguracion returns, null
            // included, goes back to the constructor.
            RestAPI restAPI = new RestAPI();
            return await restAPI.ObtieneConfiguracion(idAplicacion);
        }
        #endregion
    }
}
