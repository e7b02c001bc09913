/*
 * Holds one menu entry's id, icon source and display name as plain properties.
 */
namespace Catalogo.Models
{
    public class Menu
    {
        public int IdMenu { get; set; }
        public string Icono { get; set; }
        public string Nombre { get; set; }

        public Menu()
        {

        }

    }
}
