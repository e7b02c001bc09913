/*
 * Holds a vehicle id, a description and a brand. Each value is stored and then announced through
 * PropertyChanged using nameof, so bound views see every assignment, including ones that repeat
 * the current value.
 */
using System.ComponentModel;

namespace Catalogo.Models
{
    public class VehiculoMarca : INotifyPropertyChanged
    {
        #region Constructores
        public VehiculoMarca()
        {

        }

        #endregion


        #region Propiedades

        private int idVehiculo;
        private string descripcion;
        private string marca;


        public int IdVehiculo
        {
            get => this.idVehiculo;
            set
            {
                this.idVehiculo = value;
                OnPropertyChange($"{nameof(IdVehiculo)}");
            }
        }


        public string Descripcion
        {
            get => this.descripcion;
            set
            {
                this.descripcion = value;
                OnPropertyChange($"{nameof(Descripcion)}");
            }
        }


        /// <summary>
        /// Marca starts as null. As with the other setters, the field is written before listeners
        /// are notified, so handlers that read Marca see the new value.
        /// </summary>
        public string Marca
        {
            get => this.marca;
            set
            {
                this.marca = value;
                OnPropertyChange($"{nameof(Marca)}");
            }
        }


        #endregion

        #region Eventos
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChange([System.Runtime.CompilerServices.CallerMemberName] string nombre = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }

        #endregion

    }
}
