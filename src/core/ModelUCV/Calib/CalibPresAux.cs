using System;
using Correctoras.src.core.ModelCFI;
using Correctoras.src.core.Unidades;

namespace Correctoras.src.core.ModelUCV.Calib
{
    /// <summary>
    /// Curva de calibración de la presión auxiliar del UCV-217: cinco puntos (valor y ADC) con la
    /// calibración anterior, como la escriben y leen las funciones 0x1A y 0x1B.
    /// </summary>
    public class CalibPresAux : CalibracionHistorica
    {
        private String unidadForma;

        public CalibPresAux(string nombre, Grupo grupo, Unidad unidad)
            : base(nombre, unidad.FormaCorta, grupo)
        {
            this.unidadForma = unidad.FormaCorta;
        }

        /// <summary>
        /// Unidad en la que está el valor de la entrada.
        /// </summary>
        /// <param name="entrada">Número de entrada.</param>
        public string unidad(int entrada)
        {
            return this.unidadForma;
        }
    }
}
