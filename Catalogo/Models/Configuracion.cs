/*
 * Stores one keyed entry: Llave plus five independent string slots, Valor1 to Valor5, with no rule
 * tying any slot to another. Every setter writes its field first and then raises PropertyChanged,
 * so a handler that reads the property inside the event already sees the new value.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Catalogo.Models
{
    public class Configuracion : INotifyPropertyChanged
    {
        /// <summary>
        /// Llave is the only member that names the entry; this class gives the Valor fields no
        /// meaning of their own.
        /// </summary>
        private string llave;
        private string valor1;
        private string valor2;
        private string valor3;
        private string valor4;
        private string valor5;

        public Configuracion()
        {

        }

        public string Llave
        {
            get { return this.llave; }
            set
            {
                this.llave = value;
                this.OnPropertyChange("Llave");
            }
        }

        public string Valor1
        {
            get { return this.valor1; }
            set
            {
                this.valor1 = value;
                this.OnPropertyChange("Valor1");
            }
        }

        public string Valor2
        {
            get { return this.valor2; }
            set
            {
                this.valor2 = value;
                this.OnPropertyChange("Valor2");
            }
        }

        public string Valor3
        {
            get { return this.valor3; }
            set
            {
                this.valor3 = value;
                this.OnPropertyChange("Valor3");
            }
        }

        public string Valor4
        {
            get { return this.valor4; }
            set
            {
                this.valor4 = value;
                this.OnPropertyChange("Valor4");
            }
        }

        public string Valor5
        {
            get { return this.valor5; }
            set
            {
                this.valor5 = value;
                this.OnPropertyChange("Valor5");
            }
        }

        /// <summary>
        /// Null until a handler subscribes. OnPropertyChange guards this with the ?. operator, so
        /// raising with no listeners does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so outside code can raise a notification for any name, including one that
        /// matches no property.
        /// </summary>
        public void OnPropertyChange([CallerMemberName] string nombre = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nombre));
        }
    }
}
