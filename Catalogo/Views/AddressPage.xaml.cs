/*
 * Shows one location's address on a white page. The four-argument constructor builds the page
 * title from the group and branch names, then wraps the address in a small centered HTML table and
 * shows it in a WebView that becomes the whole page content. The parameterless constructor only
 * loads the XAML layout, while the other never calls InitializeComponent and sets Content itself.
 */
using Xamarin.Forms;
using Catalogo.Data;
using Catalogo.Resx;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Core;
using Catalogo.Models;
using System.Net.Mail;

namespace Catalogo.Views
{
    public partial class AddressPage : ContentPage
    {
        public AddressPage()
        {
            InitializeComponent();
        }

        public AddressPage (int idUbicacion, string grupo, string sucursal, string direccion)
		{
            #region Variables
            string titulo = string.Empty;
            #endregion

            #region Processes
            //Ponemos el titlePage
            switch (grupo)
            {
                // Only these two exact group names get a shorter prefix, and the match is
                // case-sensitive; for example, "ÁREA METROPOLITANA MONTERREY" with sucursal
                // "Centro" gives "MONTERREY / Centro", while any other group keeps its full name,
                // as in "NORTE / Centro".
                case "CENTROS DE DISTRIBUCIÓN":
                    titulo = "CEDIS / " + sucursal;
                    break;
                case "ÁREA METROPOLITANA MONTERREY":
                    titulo = "MONTERREY / " + sucursal;
                    break;
                default:
                    titulo = grupo + " / " + sucursal;
                    break;
            }

            this.Title = titulo;

            this.BackgroundColor = Color.White;

            //Mostramos la dirección
            var webView = new WebView();
            var htmlSource = new HtmlWebViewSource();
            // direccion goes into the markup as is, so any HTML it carries is rendered rather than
            // shown as text.
            htmlSource.Html = "<html><body>" +
                            "<table width='100%' border='0'>" +
                            "<tr><td><p align='center'><font face='Arial' size='3'>" + direccion + "</p></font></td></tr></table>" +
                            "</body></html>";

            webView.Source = htmlSource;

            Content = webView;
            #endregion
        }
    }
}
