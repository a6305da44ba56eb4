using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Correctoras.src;

namespace Correctoras.src.core
{
    public enum ReporteCodigoError { Ninguno, ErrorArchivoReporte }

    public delegate void ReporteComienzo(Reporte r);
    public delegate void ReporteError(ReporteCodigoError c, Reporte r);
    public delegate void ReporteFin(Reporte r);
    public delegate void ReporteNuevaLinea(String linea, Reporte r);

    /// <summary>
    /// Genera un reporte de texto a partir de una plantilla, línea por línea.
    /// Sintaxis de la plantilla:
    ///   {nombre}        valor dado con cambiarValorVariable (vacío si no se dio).
    ///   {LISTA.n}       campo n (desde 1) de una fila dada con agregarValor; las filas
    ///                   separan sus campos con ';'. La línea que lo contiene se repite
    ///                   una vez por fila (ninguna si la lista está vacía); si nombra
    ///                   varias listas, la fila i de cada una va en la repetición i.
    ///   {LISTA.*}       todos los campos de la fila, separados por un espacio.
    ///   {...,ancho}     rellena a "ancho" caracteres (negativo: alineado a la izquierda);
    ///                   con .* se aplica a cada campo.
    ///   {#seccion}      (solo en la línea) comienza una sección; las líneas hasta
    ///   {/seccion}      su cierre se imprimen solo si imprimible(seccion, true).
    /// </summary>
    public class Reporte
    {
        private static readonly Regex marca = new Regex(@"\{([^{}\s,.#/]+)(?:\.(\d+|\*))?(?:,(-?\d+))?\}");

        private String plantilla;
        private Dictionary<String, Object> variables;
        private Dictionary<String, List<String>> listas;
        private Dictionary<String, bool> secciones;
        private StreamWriter salida;

        private bool terminado;
        private bool finalizado;
        private volatile bool cancelado;

        public event ReporteComienzo OnComienzo;
        public event ReporteError OnError;
        public event ReporteFin OnFinal;
        public event ReporteNuevaLinea OnNuevaLinea;

        public Reporte(String plantilla)
        {
            this.plantilla = plantilla;
            this.variables = new Dictionary<String, Object>();
            this.listas = new Dictionary<String, List<String>>();
            this.secciones = new Dictionary<String, bool>();
            this.salida = null;
            this.terminado = false;
            this.finalizado = false;
            this.cancelado = false;
        }

        /// <summary>
        /// Salida del reporte. La abre, escribe y cierra quien atiende los eventos.
        /// </summary>
        public StreamWriter Salida
        {
            get { return salida; }
            set { salida = value; }
        }

        /// <summary>
        /// Indica que confeccionar() terminó, de cualquier forma (completo, cancelado o con error).
        /// </summary>
        public bool Terminado
        {
            get { return terminado; }
        }

        /// <summary>
        /// Indica que se recorrió la plantilla completa.
        /// </summary>
        public bool Finalizado
        {
            get { return finalizado; }
        }

        /// <summary>
        /// Indica que se llamó a cancelar() durante la confección.
        /// </summary>
        public bool Cancelado
        {
            get { return cancelado; }
        }

        public bool esImprimible(String seccion)
        {
            bool rv;
            return secciones.TryGetValue(seccion, out rv) && rv;
        }

        public void imprimible(String seccion, bool valor)
        {
            secciones[seccion] = valor;
        }

        public void cambiarValorVariable(String nombre, Object valor)
        {
            variables[nombre] = valor;
        }

        public void agregarValor(String lista, String valor)
        {
            List<String> filas;
            if (!listas.TryGetValue(lista, out filas))
            {
                filas = new List<String>();
                listas[lista] = filas;
            }
            filas.Add(valor);
        }

        public void cancelar()
        {
            cancelado = true;
        }

        /// <summary>
        /// Recorre la plantilla y entrega cada línea generada por OnNuevaLinea.
        /// </summary>
        public void confeccionar()
        {
            terminado = false;
            finalizado = false;
            cancelado = false;
            try
            {
                if (OnComienzo != null)
                    OnComienzo(this);
                if (plantilla == null)
                    throw new InvalidOperationException("Plantilla inexistente.");

                String[] lineas = plantilla.Replace("\r\n", "\n").Split('\n');
                int total = lineas.Length;
                if (total > 0 && lineas[total - 1].Length == 0)
                    total--;

                Stack<bool> abiertas = new Stack<bool>();
                int apagadas = 0;
                for (int i = 0; i < total && !cancelado; i++)
                {
                    String t = lineas[i].Trim();
                    if (t.StartsWith("{#") && t.EndsWith("}"))
                    {
                        bool visible = esImprimible(t.Substring(2, t.Length - 3));
                        abiertas.Push(visible);
                        if (!visible)
                            apagadas++;
                    }
                    else if (t.StartsWith("{/") && t.EndsWith("}"))
                    {
                        if (abiertas.Count > 0 && !abiertas.Pop())
                            apagadas--;
                    }
                    else if (apagadas == 0)
                    {
                        imprimirLinea(lineas[i]);
                    }
                }
                finalizado = !cancelado;
            }
            catch (Exception)
            {
                if (OnError != null)
                    OnError(ReporteCodigoError.ErrorArchivoReporte, this);
            }
            terminado = true;
            if (OnFinal != null)
                OnFinal(this);
        }

        private void imprimirLinea(String linea)
        {
            int filas = -1;
            foreach (Match m in marca.Matches(linea))
            {
                if (m.Groups[2].Success)
                {
                    List<String> l;
                    int n = listas.TryGetValue(m.Groups[1].Value, out l) ? l.Count : 0;
                    filas = Math.Max(filas, n);
                }
            }

            if (filas < 0)
                nuevaLinea(marca.Replace(linea, m => reemplazar(m, 0)));
            for (int f = 0; f < filas && !cancelado; f++)
                nuevaLinea(marca.Replace(linea, m => reemplazar(m, f)));
        }

        private String reemplazar(Match m, int fila)
        {
            String nombre = m.Groups[1].Value;
            String ancho = m.Groups[3].Success ? "{0," + m.Groups[3].Value + "}" : "{0}";

            if (!m.Groups[2].Success)
            {
                Object valor;
                variables.TryGetValue(nombre, out valor);
                return String.Format(ancho, Convert.ToString(valor));
            }

            List<String> l;
            String fil = (listas.TryGetValue(nombre, out l) && fila < l.Count) ? l[fila] : null;
            if (fil == null)
                fil = "";
            if (fil.EndsWith(";"))
                fil = fil.Substring(0, fil.Length - 1);
            String[] campos = fil.Split(';');

            if (m.Groups[2].Value == "*")
            {
                for (int i = 0; i < campos.Length; i++)
                    campos[i] = String.Format(ancho, campos[i]);
                return String.Join(" ", campos);
            }
            int c = int.Parse(m.Groups[2].Value) - 1;
            return String.Format(ancho, (c >= 0 && c < campos.Length) ? campos[c] : "");
        }

        private void nuevaLinea(String linea)
        {
            if (OnNuevaLinea != null)
                OnNuevaLinea(linea, this);
        }
    }
}
