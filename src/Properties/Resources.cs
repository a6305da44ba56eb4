/*
 * Serves resources embedded in the assembly: text report templates and default device
 * configurations are read from the manifest as UTF-8 strings, and the tree icons are blank 16x16
 * bitmaps built in code. Nothing is cached, so each property access reads the stream again or
 * builds a new bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace Correctoras.Properties
{
    /// <summary>
    /// Recursos incrustados en el ensamblado. Cada recurso se incrusta con el nombre lógico
    /// "Correctoras.Properties." + nombre (ver EmbeddedResource/LogicalName en Correctoras.csproj).
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Texto prepends this prefix to a dotted subpath, so "Plantillas.Verificacion.txt" is
        /// looked up as "Correctoras.Properties.Plantillas.Verificacion.txt", and that full name
        /// must match the manifest name exactly.
        /// </summary>
        private const String Prefijo = "Correctoras.Properties.";

        /// <summary>
        /// Each get reads the whole resource again and returns null if the template is not embedded
        /// under that name.
        /// </summary>
        internal static String UCV_reporteAuditable
        {
            get { return Texto("Plantillas.UCV_reporteAuditable.txt"); }
        }

        internal static String UCV_reporteAuditableUCV117Ver2
        {
            get { return Texto("Plantillas.UCV_reporteAuditableUCV117Ver2.txt"); }
        }

        internal static String CFI103_reporteAuditable
        {
            get { return Texto("Plantillas.CFI103_reporteAuditable.txt"); }
        }

        internal static String CFI107_reporteAuditable
        {
            get { return Texto("Plantillas.CFI107_reporteAuditable.txt"); }
        }

        internal static String Verificacion
        {
            get { return Texto("Plantillas.Verificacion.txt"); }
        }

        /// <summary>
        /// Configuración por defecto del UCV-117 firmware 2.00 (trabajo sin conexión).
        /// </summary>
        internal static String UCV117_Ver02
        {
            get { return Texto("Configuraciones.UCV117_Ver02.xml"); }
        }

        /// <summary>
        /// Configuración por defecto del UCV-217 firmware 1.00 (trabajo sin conexión).
        /// </summary>
        internal static String UCV217
        {
            get { return Texto("Configuraciones.UCV217.xml"); }
        }

        // Iconos del árbol de las ventanas principales (imágenes en blanco de 16x16).
        internal static Bitmap icoPresionTemperatura { get { return Icono(); } }
        /// <summary>
        /// Every icon property calls Icono on each access, so two reads of the same property give
        /// two separate Bitmap objects, and none is shared.
        /// </summary>
        internal static Bitmap icoPresionDiferencial { get { return Icono(); } }
        internal static Bitmap icoTurbina { get { return Icono(); } }
        internal static Bitmap icoCurvaCalibracion { get { return Icono(); } }
        internal static Bitmap icoSisUnid { get { return Icono(); } }
        internal static Bitmap icoCalculoFPV { get { return Icono(); } }
        internal static Bitmap icoCalibracionTemperatura { get { return Icono(); } }
        internal static Bitmap icoCalibracionPresion { get { return Icono(); } }
        internal static Bitmap product_m { get { return Icono(); } }
        internal static Bitmap phone_book { get { return Icono(); } }
        internal static Bitmap phone { get { return Icono(); } }
        internal static Bitmap email_go { get { return Icono(); } }
        internal static Bitmap phone_numbers { get { return Icono(); } }
        internal static Bitmap level { get { return Icono(); } }
        internal static Bitmap binary { get { return Icono(); } }
        internal static Bitmap modem_gprs { get { return Icono(); } }
        internal static Bitmap web_server_2 { get { return Icono(); } }
        internal static Bitmap sim { get { return Icono(); } }
        internal static Bitmap server_conn { get { return Icono(); } }

        /// <summary>
        /// The 16x16 bitmap is created empty, with no image data loaded from the assembly.
        /// </summary>
        private static Bitmap Icono()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Devuelve el recurso incrustado como texto UTF-8; null si no existe.
        /// </summary>
        private static String Texto(String nombre)
        {
            // GetManifestResourceStream gives null when no resource has that name, and a using
            // block accepts a null value without disposing anything.
            using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream(Prefijo + nombre))
            {
                // This check turns a missing resource into a null result instead of an exception
                // from the reader.
                if (s == null)
                    return null;
                // StreamReader still honours a byte-order mark at the start of the resource, and
                // closing the reader also closes the stream.
                using (StreamReader r = new StreamReader(s, Encoding.UTF8))
                    return r.ReadToEnd();
            }
        }
    }
}
