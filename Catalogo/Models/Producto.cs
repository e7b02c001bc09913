/*
 * Describes one catalog product as a flat record. For brand, vehicle type and family it keeps both
 * an integer id and a text value. Alongside these it holds code, position, condition, start and
 * end model strings, an integer Nuevo, availability and photo. Every setter stores the field and
 * then raises PropertyChanged with the property name, so each field-by-field edit is announced
 * separately. The id and text of a pair are set independently, and nothing here keeps them
 * consistent.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Catalogo.Models
{
    /// <summary>
    /// Declares no interfaces, so the PropertyChanged event is reachable only through a Producto
    /// reference.
    /// </summary>
    public class Producto
    {
        /// <summary>
        /// Each id field sits next to its text counterpart: IdMarca/Marca,
        /// IdTipoVehiculo/TipoVehiculo and IdFamilia/Familia. The ints default to zero and the
        /// strings to null until assigned.
        /// </summary>
        private int idMarca;
        private string marca;
        private int idTipoVehiculo;
        private string tipoVehiculo;
        private int idFamilia;
        private string familia;
        private string codigo;
        private string posicion;
        private string condicion;
        private string modIni;
        /// <summary>
        /// ModIni and ModFin are plain strings, so this class enforces no range or ordering between
        /// them.
        /// </summary>
        private string modFin;
        /// <summary>
        /// Nuevo is an int rather than a bool, and the setter accepts any value.
        /// </summary>
        private int nuevo;
        private string disponibilidad;
        private string foto;


        public Producto()
        {

        }

        public int IdMarca
        {
            get { return this.idMarca; }
            set
            {
                this.idMarca = value;
                this.OnPropertyChange("IdMarca");
            }
        }

        public string Marca
        {
            get { return this.marca; }
            set
            {
                this.marca = value;
                this.OnPropertyChange("Marca");
            }
        }

        public int IdTipoVehiculo
        {
            get { return this.idTipoVehiculo; }
            set
            {
                this.idTipoVehiculo = value;
                this.OnPropertyChange("IdTipoVehiculo");
            }
        }

        public string TipoVehiculo
        {
            get { return this.tipoVehiculo; }
            set
            {
                this.tipoVehiculo = value;
                this.OnPropertyChange("TipoVehiculo");
            }
        }

        public int IdFamilia
        {
            get { return this.idFamilia; }
            set
            {
                this.idFamilia = value;
                this.OnPropertyChange("IdFamilia");
            }
        }

        public string Familia
        {
            get { return this.familia; }
            set
            {
                this.familia = value;
                this.OnPropertyChange("Familia");
            }
        }

        public string Codigo
        {
            get { return this.codigo; }
            set
            {
                this.codigo = value;
                this.OnPropertyChange("Codigo");
            }
        }

        public string Posicion
        {
            get { return this.posicion; }
            set
            {
                this.posicion = value;
                this.OnPropertyChange("Posicion");
            }
        }

        public string Condicion
        {
            get { return this.condicion; }
            set
            {
                this.condicion = value;
                this.OnPropertyChange("Condicion");
            }
        }

        public string ModIni
        {
            get { return this.modIni; }
            set
            {
                this.modIni = value;
                this.OnPropertyChange("ModIni");
            }
        }

        public string ModFin
        {
            get { return this.modFin; }
            set
            {
                this.modFin = value;
                this.OnPropertyChange("ModFin");
            }
        }

        public int Nuevo
        {
            get { return this.nuevo; }
            set
            {
                this.nuevo = value;
                this.OnPropertyChange("Nuevo");
            }
        }

        public string Disponibilidad
        {
            get { return this.disponibilidad; }
            set
            {
                this.disponibilidad = value;
                this.OnPropertyChange("Disponibilidad");
            }
        }

        public string Foto
        {
            get { return this.foto; }
            set
            {
                this.foto = value;
                this.OnPropertyChange("Foto");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setting a property to its current value still raises the event, because no setter
        /// compares old and new values.
        /// </summary>
        public void OnPropertyChange([CallerMemberName] string nombre = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }
    }
}
