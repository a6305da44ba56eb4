using System;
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
        private const String Prefijo = "Correctoras.Properties.";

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
        /// Abre el recurso incrustado; null si no existe. Quien lo recibe lo cierra.
        /// </summary>
        private static Stream Flujo(String nombre)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream(Prefijo + nombre);
        }

        /// <summary>
        /// Devuelve el recurso incrustado como texto UTF-8; null si no existe.
        /// </summary>
        private static String Texto(String nombre)
        {
            using (Stream s = Flujo(nombre))
            {
                if (s == null)
                    return null;
                using (StreamReader r = new StreamReader(s, Encoding.UTF8))
                    return r.ReadToEnd();
            }
        }
    }
}
