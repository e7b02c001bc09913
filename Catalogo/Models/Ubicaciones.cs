/*
 * Holds one location record: an id, two sort orders, a group name, a branch name and an address.
 * Each value is a settable property that notifies listeners through PropertyChanged after the new
 * value is stored. Setters build the name with nameof, so renaming a property also updates the
 * text it sends.
 */
using System.ComponentModel;

namespace Catalogo.Models
{
    public class Ubicaciones : INotifyPropertyChanged
    {
        #region Constructores
        public Ubicaciones()
        {

        }

        #endregion


        #region Propiedades


        /// <summary>
        /// The int fields start at 0 and the strings at null until a setter runs, because the
        /// constructor assigns nothing.
        /// </summary>
        private int idUbicacion;
        private int ordenGrupo;
        private int ordenSucursal;
        private string grupo;
        private string sucursal;
        private string direccion;


        public int IdUbicacion
        {
            get => this.idUbicacion;
            set
            {
                this.idUbicacion = value;
                // The interpolated string only wraps nameof and yields "IdUbicacion". No
                // comparison is made first, so assigning an equal value still raises the event.
                OnPropertyChange($"{nameof(IdUbicacion)}");
            }
        }
        public int OrdenGrupo
        {
            get => this.ordenGrupo;
            set
            {
                this.ordenGrupo = value;
                OnPropertyChange($"{nameof(OrdenGrupo)}");
            }
        }

        public int OrdenSucursal
        {
            get => this.ordenSucursal;
            set
            {
                this.ordenSucursal = value;
                OnPropertyChange($"{nameof(OrdenSucursal)}");
            }
        }
        
        public string Grupo
        {
            get => this.grupo;
            set
            {
                this.grupo = value;
                OnPropertyChange($"{nameof(Grupo)}");
            }
        }
        public string Sucursal
        {
            get => this.sucursal;
            set
            {
                this.sucursal = value;
                OnPropertyChange($"{nameof(Sucursal)}");
            }
        }
        public string Direccion
        {
            get => this.direccion;
            set
            {
                this.direccion = value;
                OnPropertyChange($"{nameof(Direccion)}");
            }
        }

      

        #endregion

        #region Eventos

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When a caller leaves out the name, CallerMemberName supplies it. Called with no argument
        /// from the Grupo setter, it sends "Grupo"; called from a method, it sends that method's
        /// name.
        /// </summary>
        public void OnPropertyChange([System.Runtime.CompilerServices.CallerMemberName] string nombre = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }

        #endregion


    }
}
