/*
 * Launcher activity that initialises Xamarin.Forms with itself and its saved state, then loads the
 * App, which needs Init to have run first.
 */
using Android.App;
using Android.OS;

namespace Catalogo.Droid
{
    [Activity(Label = "Catálogo", MainLauncher = true)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
