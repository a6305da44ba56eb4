namespace Correctoras.src.core.ModelUCV
{
    /// <summary>
    /// Contacto de la agenda telefónica del CVT-117 (destinatario de los SMS de alarma).
    /// </summary>
    public class Contacto
    {
        /// <summary>
        /// Número de contacto en el equipo (1 a 5).
        /// </summary>
        public int Numero { get; set; }

        public string Nombre { get; set; }

        /// <summary>
        /// Número de teléfono del contacto.
        /// </summary>
        public string Teelefono { get; set; }
    }
}
