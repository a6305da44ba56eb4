using System;
using System.IO;

namespace Correctoras.src.core.log
{
    /// <summary>
    /// Registro de la comunicación serie. Solo escribe si existe el archivo de log
    /// (Correctoras.log en el directorio de la aplicación): crearlo habilita el registro.
    /// </summary>
    public static class Log
    {
        private const string ARCHIVO = "Correctoras.log";
        private static readonly object bloqueo = new object();

        public static void WriteIfExists(string mensaje)
        {
            try
            {
                string ruta = Path.Combine(Correctora.appDirectory().FullName, ARCHIVO);
                lock (bloqueo)
                {
                    if (File.Exists(ruta))
                        File.AppendAllText(ruta, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + mensaje + Environment.NewLine);
                }
            }
            catch (Exception) { }
        }
    }
}
