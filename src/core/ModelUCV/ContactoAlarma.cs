using System.ComponentModel;

namespace Correctoras.src.core.ModelUCV
{
    /// <summary>
    /// Asociación de una alarma del CVT-117 con los contactos a los que se envía SMS.
    /// Se muestra en una grilla: el orden de las propiedades es el de sus columnas.
    /// </summary>
    public class ContactoAlarma
    {
        /// <summary>
        /// Nombre del canal de alarma ("Al Temperatura", "Al Presión 1", ...).
        /// </summary>
        public string Canal { get; set; }

        public bool Contacto1 { get; set; }
        public bool Contacto2 { get; set; }
        public bool Contacto3 { get; set; }
        public bool Contacto4 { get; set; }
        public bool Contacto5 { get; set; }

        /// <summary>
        /// Comentario que acompaña al SMS (hasta 16 caracteres).
        /// </summary>
        public string Comentario { get; set; }

        /// <summary>
        /// Número de alarma en el equipo (0 a 5).
        /// </summary>
        [Browsable(false)]
        public int Numero { get; set; }
    }
}
