/*
 * Holds a vehicle id and a description as bindable properties. Each setter stores the value and
 * then raises PropertyChanged, passing the property name as a string literal.
 */
using System.ComponentModel;

namespace Catalogo.Models
{
    public class Vehiculo : INotifyPropertyChanged
    {
        #region Constructores
        public Vehiculo()
        {

        }

        #endregion

        #region Propiedades

        private int idVehiculo;
        private string descripcion;

        public int IdVehiculo 
        {
            get => idVehiculo;
            set
            {
                idVehiculo = value;
                OnPropertyChange("IdVehiculo");
            }
        }
        public string Descripcion
        {
            get => descripcion;
            set
            {
                descripcion = value;
                OnPropertyChange("Descripcion");
            }
        }
        
        #endregion

        #region Eventos
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional invoke skips raising the event when nobody has subscribed. If the
        /// name argument is left out, CallerMemberName fills it in.
        /// </summary>
        public void OnPropertyChange([System.Runtime.CompilerServices.CallerMemberName] string nombre = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }

        #endregion
    }
}
