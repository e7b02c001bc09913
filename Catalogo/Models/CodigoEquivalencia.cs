/*
 * Holds three strings, Codigo, Equivalencias and Familia, as an observable object. Each setter
 * stores the value and then raises PropertyChanged with the property's name. A listener attached
 * to the event therefore sees every assignment, including one that repeats the current value.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Catalogo.Models
{
    public class CodigoEquivalencia : INotifyPropertyChanged
    {
        private string codigo;
        private string equivalencias;
        private string familia;

        public CodigoEquivalencia()
        {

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

        public string Equivalencias
        {
            get { return this.equivalencias; }
            set
            {
                this.equivalencias = value;
                this.OnPropertyChange("Equivalencias");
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

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters pass the name explicitly. A call with no argument receives the calling member's
        /// name through CallerMemberName. The null-conditional Invoke makes the call do nothing
        /// when no handler is subscribed.
        /// </summary>
        public void OnPropertyChange([CallerMemberName] string nombre = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }
    }
}
