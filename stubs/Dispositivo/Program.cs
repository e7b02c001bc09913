// Stand-in for the Android device: owns the main looper, finds the activity marked MainLauncher
// in the head, creates it and calls OnCreate as Android would, then reads commands from standard
// input (tap, type, pick, toggle, pinch, back, quit) and prints the screen once it has settled.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;

namespace Dispositivo
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var looper = new LooperPrincipal();
            SynchronizationContext.SetSynchronizationContext(looper);
            var pantalla = new Pantalla();
            try
            {
                var cabecera = Assembly.Load("Catalogo.Droid");
                var tipo = cabecera.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                var actividad = (Activity)Activator.CreateInstance(tipo);
                actividad.PerformCreate(null);
                looper.Asienta();
                pantalla.Imprime();

                string linea;
                while ((linea = Console.ReadLine()) != null)
                {
                    linea = linea.Trim();
                    if (linea.Length == 0) continue;
                    Console.WriteLine("> " + linea);
                    if (linea == "quit" || !pantalla.Ejecuta(linea)) break;
                    looper.Asienta();
                    pantalla.Imprime();
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("!! La aplicación se detuvo: " + ex);
                return 1;
            }
        }
    }
}
