// Stand-in for FormsAppCompatActivity of the Xamarin.Forms Android platform, headless: does for
// the application's pages what a renderer would, with no native views. Pages are marked
// platform-enabled, Appearing/Disappearing are sent on start, push and pop, and each alert is
// shown as text on standard output (title, message, button) and dismissed at once; an alert asked
// for off the main thread throws, as on Android.
using System;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        static readonly object Suscriptor = new object();

        protected void LoadApplication(Application application)
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(Suscriptor, "Xamarin.SendAlert");
            MessagingCenter.Subscribe<Page, AlertArguments>(Suscriptor, "Xamarin.SendAlert",
                (pagina, alerta) =>
                {
                    // As on Android, a dialog can only be created on the main thread.
                    if (Device.IsInvokeRequired)
                        throw new InvalidOperationException("Can't create handler inside thread that has not called Looper.prepare()");
                    Device.BeginInvokeOnMainThread(() => MuestraAlerta(alerta));
                });

            var principal = application.MainPage;
            if (principal is NavigationPage navegacion)
            {
                Page actual = navegacion.CurrentPage;
                navegacion.Pushed += (s, e) =>
                {
                    actual.SendDisappearing();
                    actual = Habilita(navegacion.CurrentPage);
                    actual.SendAppearing();
                };
                navegacion.Popped += (s, e) =>
                {
                    e.Page.SendDisappearing();
                    actual = navegacion.CurrentPage;
                    actual.SendAppearing();
                };
                Habilita(actual);
            }
            Habilita(principal).SendAppearing();
        }

        static Page Habilita(Page pagina)
        {
            pagina.IsPlatformEnabled = true;
            return pagina;
        }

        static void MuestraAlerta(AlertArguments alerta)
        {
            Console.WriteLine("** " + alerta.Title + ": " + alerta.Message + " [" + (alerta.Accept ?? alerta.Cancel) + "]");
            alerta.SetResult(alerta.Accept != null);
        }
    }
}
