using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Correctoras.src.core
{
    /// <summary>
    /// Esta clase contiene la forma y metodos de las alarmas configurables como la de presión máxima y minima. IMPORTANTE. CUANDO SE AGREGA ELEMENTOS A ITEMS HABRA QUE AGREGARLO Y HACER UNASVARIABLES GLOBALES PARA LOS NOMBRES Y RESPECTIVOS ACCESSORS.
    /// </summary>
    public class ConfigAlarmas : VariableLista
    {
        public enum ENTRADAS { PRESION, TEMP, QSTD, QACT, VDIA, VHORA }
        public enum POSICION_CAMPOS { TITULO, MINIMO, MAXIMO, ESTADO, UNIDAD }

        public ConfigAlarmas(string nombre, Grupo grupo)
            : base(nombre, 1, 1, grupo, "Magnitud", "Mínimo", "Máximo", "Estado" , "Unidad") {}

        public void agregarEntrada(string magnitud, float minimo, float maximo, string estado, string unidad)
        {
            var temp = new object[] { magnitud, minimo, maximo, estado, unidad };
            this.AgregarEntrada(temp);    
        }
        /// <summary>
        /// Obtener la magnitud del tipo de entrada.
        /// </summary>
        /// <param name="i">Definir la entrada.</param>
        /// <returns></returns>
        public String magnitud(int i)
        {
            return (String)Items[i][0];
        }
        /// <summary>
        /// Cambiar la magnitud de una entrada.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="valor"></param>
        public void cambiarMagnitud(int i, String valor)
        {
            this.Items[i][0] = valor;
        }


        /// <summary>
        /// Obtener el minimo de la entrada.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public float minimo(int i)
        {
            return (float)Items[i][1];
        }
        /// <summary>
        /// Cambiar el minimo de la entrada.
        /// </summary>
        /// <param name="i">Numero de entrada.</param>
        /// <param name="valor">El valor a modificar.</param>
        public void cambiarMinimo(int i, float valor)
        {
            this.Items[i][1] = valor;
        }
        
        /// <summary>
        /// Obtener el maximo de la entrada.
        /// </summary>
        /// <param name="i">El numero de entrada.</param>
        /// <returns></returns>
        public float maximo(int i)
        {
            return (float)Items[i][2];
        }
        /// <summary>
        /// Cambiar el maximo de una entrada.
        /// </summary>
        /// <param name="i">La entrada a modificar.</param>
        /// <param name="valor">El nuevo maximo.</param>
        public void cambiarMaximo(int i, float valor)
        {
            this.Items[i][2] = valor;
        }
        
        /// <summary>
        /// Obtener el estado de la entrada.
        /// </summary>
        /// <param name="i">Entrada.</param>
        /// <returns></returns>
        public string estado(int i)
        {
            return (string)Items[i][3];
        }
        /// <summary>
        /// Cambiar el estado de la entrada.
        /// </summary>
        /// <param name="i">Entrada.</param>
        /// <param name="valor">Nuevo estado.</param>
        public void cambiarEstado(int i, string valor)
        {
            this.Items[i][3] = valor;
        }

        public string unidad(int i)
        {
            return (string)Items[i][4];
        }
        /// <summary>
        /// Cambiar la unidad de la entrada.
        /// </summary>
        /// <param name="i">Entrada.</param>
        /// <param name="valor">Nueva unidad.</param>
        public void cambiarUnidad(int i, string valor)
        {
            this.Items[i][4] = valor;
        }

        public override byte[] ToByteArray()
        {
            List<Byte> bytes = new List<byte>();
            for (int pos = 1; pos < 3; pos++)
            foreach (object[] o in this.Items)
            {
                foreach (Byte b in Utilidades.GetBytes(Convert.ToSingle(o[pos])))
                    bytes.Add(b);
            }
            return bytes.ToArray();
        }
    }
}
