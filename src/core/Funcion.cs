using System;
using System.Collections.Generic;
using Correctoras.src.core;

namespace Correctoras.src.core
{

    /// <summary>
    /// Clase que representa a las funciones que se utilizan para actualizar la versión de firmware del equipo 
    /// </summary>
    public class Funcion
    {
        #region Atributos

        byte numero;                 //El numero de la funcion

        int longRespuesta;           //La longitud de la respuesta  de la funcion

        List<Variable> parametros;    //La lista de parametros de la función

        byte[] respuesta;            //Los datos de la respuesta de la función

        #endregion

        #region Metodos

        public bool Equal(Funcion f)
        {
            if (f == null) throw new ArgumentException();
            return f.Numero == this.Numero;
        }
        /// <summary>
        /// El constructor de la clase
        /// </summary>
        /// <param name="numero">El nuemero de la función</param>
        /// <param name="longRespuesta">La longitud de la respuesta de la función</param>
        /// <param name="parametros">La lista de parámetros de la función</param>
        public Funcion(byte numero, int longRespuesta, Variable[] parametros)
        {
            this.numero = numero;
            this.longRespuesta = longRespuesta;
            this.parametros = new List<Variable>();

            foreach (Variable var in parametros)
                this.parametros.Add(var);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Obtener la longitud de la respuesta de la función
        /// </summary>
        public int LongitudRespuesta
        {
            get { return this.longRespuesta; }
        }

        /// <summary>
        /// Obtener el número de la función
        /// </summary>
        public byte Numero
        {
            get { return this.numero; }
        }

        /// <summary>
        /// Obtener y editar la lista de parámetros de la función
        /// </summary>
        public List<Variable> Parametros
        {
            get { return this.parametros; }
            set { this.parametros = value; }
        }

        /// <summary>
        /// Obtener y editar la respuesta de la función
        /// </summary>
        public byte[] Respuesta
        {
            get { return this.respuesta; }
            set { this.respuesta = value; }
        }

        #endregion
    }
}
