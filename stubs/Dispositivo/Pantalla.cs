// Stand-in for the device's screen and touch, as text: prints the current page (title, then each
// element in layout order, numbered) and carries out the commands that name those numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FFImageLoading.Forms;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Dispositivo
{
    sealed class Pantalla
    {
        sealed class Entrada
        {
            public Element Vista;
            public Action Toque;
        }

        readonly List<Entrada> _entradas = new();
        readonly List<string> _lineas = new();

        static NavigationPage Navegacion => (NavigationPage)Application.Current.MainPage;

        public void Imprime()
        {
            _entradas.Clear();
            _lineas.Clear();
            var pagina = Navegacion.CurrentPage;
            Recorre(pagina);
            Console.WriteLine("== " + pagina.Title + " ==");
            foreach (var linea in _lineas)
                Console.WriteLine(linea);
        }

        /// <summary>Carries out one command; false when the app is left (back on the first page).</summary>
        public bool Ejecuta(string linea)
        {
            var partes = linea.Split(' ', 3);
            if (partes[0] == "back")
            {
                if (Navegacion.StackDepth <= 1) return false;
                Navegacion.PopAsync();
                return true;
            }
            if (partes.Length < 2 || !int.TryParse(partes[1], out int n) || n < 1 || n > _entradas.Count)
            {
                Console.WriteLine("?? " + linea);
                return true;
            }
            var entrada = _entradas[n - 1];
            string texto = partes.Length > 2 ? partes[2] : "";
            switch (partes[0])
            {
                case "tap" when entrada.Toque != null:
                    entrada.Toque();
                    break;
                case "type" when entrada.Vista is InputView campo:
                    // As the keyboard does: one key at a time, the field takes each longer prefix.
                    if (texto.Length == 0) campo.Text = "";
                    // A device keyboard adds to the existing text at the cursor, but here the old
                    // text is replaced, because the first key already sets the field to one
                    // character.
                    for (int i = 1; i <= texto.Length; i++)
                        campo.Text = texto.Substring(0, i);
                    break;
                case "pick" when entrada.Vista is SfComboBox combo:
                    combo.SelectedItem = combo.DataSource?.Cast<object>().FirstOrDefault(x => Muestra(combo, x) == texto);
                    break;
                case "pick" when entrada.Vista is Picker picker:
                    // A name that is not among the items gives index -1 and clears the choice,
                    // which a device's picker dialog cannot do.
                    picker.SelectedIndex = picker.Items.IndexOf(texto);
                    break;
                case "toggle" when entrada.Vista is Switch interruptor:
                    interruptor.IsToggled = !interruptor.IsToggled;
                    break;
                case "pinch" when double.TryParse(texto, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double escala):
                    Pellizca(entrada.Vista, escala);
                    break;
                default:
                    Console.WriteLine("?? " + linea);
                    break;
            }
            return true;
        }

        static void Pellizca(Element vista, double escala)
        {
            for (var e = vista; e != null; e = e.Parent)
            {
                if (!(e is View v)) continue;
                foreach (IPinchGestureController pinch in v.GestureRecognizers.OfType<PinchGestureRecognizer>())
                {
                    // A real pinch reports many Running updates whose scales multiply. Here a
                    // single update carries the whole factor around the centre of the view, and
                    // only the first pinch recognizer on the element or its nearest ancestor
                    // receives it.
                    pinch.SendPinchStarted(v, new Point(0.5, 0.5));
                    pinch.SendPinch(v, escala, new Point(0.5, 0.5));
                    pinch.SendPinchEnded(v);
                    return;
                }
            }
            Console.WriteLine("?? nada que pellizcar");
        }

        void Agrega(string texto, Element vista, Action toque = null)
        {
            _entradas.Add(new Entrada { Vista = vista, Toque = toque });
            _lineas.Add($"{_entradas.Count,3} {texto}");
        }

        /// <summary>
        /// Elements are listed whether or not they would fit on a real screen, so content a device
        /// would need scrolling to show, including every ListView row, is printed and reachable at
        /// once.
        /// </summary>
        void Recorre(Element e)
        {
            if (e is VisualElement ve && !ve.IsVisible) return;
            switch (e)
            {
                case Label l:
                    if (!string.IsNullOrEmpty(l.Text)) Agrega("label: " + l.Text, l);
                    return;
                case Button b:
                    Agrega($"button: [{b.Text}]" + (b.IsEnabled ? "" : " (inactivo)"), b, () => { if (b.IsEnabled) ((IButtonController)b).SendClicked(); });
                    return;
                case SearchBar s:
                    Agrega($"search: {s.Placeholder} = \"{s.Text}\"", s);
                    return;
                case Entry en:
                    Agrega($"entry: {en.Placeholder} = \"{en.Text}\"", en);
                    return;
                case Editor ed:
                    Agrega($"editor: \"{ed.Text}\"", ed);
                    return;
                case Picker p:
                    Agrega($"picker: {(p.SelectedIndex >= 0 ? p.Items[p.SelectedIndex] : p.Title)} {{{string.Join(" | ", p.Items)}}}", p);
                    return;
                case SfComboBox c:
                    var opciones = c.DataSource?.Cast<object>().Select(x => Muestra(c, x)) ?? Enumerable.Empty<string>();
                    Agrega($"combo: {(c.SelectedItem != null ? Muestra(c, c.SelectedItem) : c.Watermark)} {{{string.Join(" | ", opciones)}}}", c);
                    return;
                case Switch sw:
                    Agrega("switch: " + (sw.IsToggled ? "sí" : "no"), sw);
                    return;
                case Image i:
                    Agrega("image: " + Fuente(i.Source) + Escala(i), i, Toque(i));
                    return;
                case CachedImage ci:
                    Agrega("image: " + Fuente(ci.Source) + Escala(ci), ci, Toque(ci));
                    return;
                case WebView w:
                    Agrega("web: " + Regex.Replace((w.Source as HtmlWebViewSource)?.Html ?? "", "<[^>]*>", "").Trim(), w);
                    return;
                case ListView lv:
                    Lista(lv);
                    return;
            }
            if (e is View vista && Toque(vista) is Action toque)
            {
                Agrega("row: " + Textos(vista), vista, toque);
                return;
            }
            foreach (var hijo in Hijos(e))
                Recorre(hijo);
        }

        void Lista(ListView lv)
        {
            var controlador = (IListViewController)lv;
            if (controlador.HeaderElement != null) Agrega("header: " + Textos(controlador.HeaderElement), lv);
            var celdas = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
            if (lv.IsGroupingEnabled)
            {
                for (int g = 0; g < celdas.Count; g++)
                {
                    var grupo = celdas.GetGroup(g);
                    Agrega("group: " + Textos(grupo.HeaderContent), lv);
                    for (int i = 0; i < grupo.Count; i++)
                    {
                        var celda = grupo[i];
                        int gg = g, ii = i;
                        Agrega("row: " + Textos(celda), celda, () => lv.NotifyRowTapped(gg, ii, celda));
                    }
                }
            }
            else
            {
                for (int i = 0; i < celdas.Count; i++)
                {
                    var celda = celdas[i];
                    int ii = i;
                    Agrega("row: " + Textos(celda), celda, () => lv.NotifyRowTapped(ii, celda));
                }
            }
            if (controlador.FooterElement != null) Agrega("footer: " + Textos(controlador.FooterElement), lv);
        }

        /// <summary>The label texts and icon files of an element, in layout order.</summary>
        static string Textos(Element e)
        {
            var partes = new List<string>();
            void Junta(Element x)
            {
                if (x is VisualElement v && !v.IsVisible) return;
                if (x is Label l && !string.IsNullOrEmpty(l.Text)) partes.Add(l.Text);
                else if (x is TextCell t) partes.Add(t.Text);
                else if (x is Image i && i.Source is FileImageSource f) partes.Add("[" + f.File + "]");
                foreach (var hijo in Hijos(x)) Junta(hijo);
            }
            Junta(e);
            return string.Join(" | ", partes);
        }

        static IEnumerable<Element> Hijos(Element e)
        {
            switch (e)
            {
                case ContentPage p: return p.Content != null ? new Element[] { p.Content } : Array.Empty<Element>();
                case ViewCell c: return c.View != null ? new Element[] { c.View } : Array.Empty<Element>();
                case ContentView cv: return cv.Content != null ? new Element[] { cv.Content } : Array.Empty<Element>();
                case ScrollView sv: return sv.Content != null ? new Element[] { sv.Content } : Array.Empty<Element>();
                case Grid g: return g.Children.OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn);
                case Layout<View> l: return l.Children;
                default: return Array.Empty<Element>();
            }
        }

        static Action Toque(View v)
        {
            var taps = v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            if (taps.Count == 0) return null;
            return () => taps.ForEach(t => t.SendTapped(v));
        }

        static string Fuente(ImageSource fuente) => fuente switch
        {
            FileImageSource f => f.File,
            UriImageSource u => u.Uri?.ToString(),
            _ => ""
        };

        static string Escala(VisualElement v) => v.Scale != 1 ? $" (x{v.Scale.ToString(System.Globalization.CultureInfo.InvariantCulture)})" : "";

        static string Muestra(SfComboBox combo, object item)
        {
            if (item == null) return "";
            var propiedad = string.IsNullOrEmpty(combo.DisplayMemberPath) ? null : item.GetType().GetProperty(combo.DisplayMemberPath);
            return (propiedad != null ? propiedad.GetValue(item) : item)?.ToString();
        }
    }
}
