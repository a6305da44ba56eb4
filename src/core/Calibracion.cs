using System;
using System.Collections.Generic;

namespace Correctoras.src.core
{
    public class Calibracion : VariableLista
    {
        public Calibracion(string nombre, Grupo grupo)
            : base(nombre, 1, 1, grupo, "Magnitud", "Valor", "ADC", "Unidad") {}

        public void agregarEntrada(string magnitud, float valor, UInt16 ADC, string unidad)
        {
            var temp = new object[] { magnitud, valor, ADC, unidad };
                this.AgregarEntrada(temp);
        }
        /// <summary>
        /// Obtener la magnitud del tipo de entrada.
        /// </summary>
        /// <param name="entrada">Definir la entrada.</param>
        /// <returns></returns>
        public String magnitud(int entrada)
        {
            return (String)Items[entrada][0];
        }
        
        /// <summary>
        /// Cambiar la magnitud de una entrada.
        /// </summary>
        /// <param name="entrada"></param>
        /// <param name="valor"></param>
        public void setMagnitud(int entrada, String valor)
        {
            this.Items[entrada][0] = valor;
        }


        /// <summary>
        /// Obtener el valor de la entrada.
        /// </summary>
        /// <param name="entrada"></param>
        /// <returns></returns>
        public float valor(int entrada)
        {
            return (float)Items[entrada][1];
        }
        /// <summary>
        /// Cambiar el valor de la entrada.
        /// </summary>
        /// <param name="entrada">Numero de entrada.</param>
        /// <param name="valor">El valor a modificar.</param>
        public void setValor(int entrada, float valor)
        {
            this.Items[entrada][1] = valor;
        }
        
        /// <summary>
        /// Obtener el ADC de la entrada.
        /// </summary>
        /// <param name="entrada">El numero de entrada.</param>
        /// <returns>El valor del ADC.</returns>
        public UInt16 adc(int entrada)
        {
            return (UInt16)Items[entrada][2];
        }
        /// <summary>
        /// Cambiar el ADC de una entrada.
        /// </summary>
        /// <param name="entrada">La entrada a modificar.</param>
        /// <param name="adc">El nuevo ADC.</param>
        public void setAdc(int entrada, UInt16 adc)
        {
            this.Items[entrada][2] = adc;
        }
                
        /// <summary>
        /// Obtener la unidad de la entrada.
        /// </summary>
        /// <param name="entrada">Entrada.</param>
        /// <returns></returns>
        public string unidad(int entrada)
        {
            return (string)Items[entrada][3];
        }
        /// <summary>
        /// Cambiar la unidad de la entrada.
        /// </summary>
        /// <param name="entrada">Entrada.</param>
        /// <param name="unidad">Nueva unidad.</param>
        public void setUnidad(int entrada, string unidad)
        {
            this.Items[entrada][3] = unidad;
        }


        public override byte[] ToByteArray()
        {
            List<Byte> bytes = new List<byte>();
            //Valores float
            for( int i=0;i< this.Items.Count;i++)
                bytes.AddRange( BitConverter.GetBytes(this.valor(i)));
            //ADC
            for (int i = 0; i < this.Items.Count; i++)
                bytes.AddRange(BitConverter.GetBytes(this.adc(i)));

            return bytes.ToArray();
        }
    }
}
