/*
 * Holds one instrument verification run: the device's date, name and firmware, the measured
 * variable with its unit and range, and a growing list of reference/measured points. Each call to
 * agregarPuntoVerificacion stores a point together with its error as a percentage of the range
 * span. obtenerReporte turns the header values and every stored point into a Reporte built from
 * the Verificacion resource template.
 */
using System;
using System.Collections.Generic;
using Correctoras.src.core.enums;
using Correctoras.Properties;

namespace Correctoras.src.core
{
    public class Verificacion
    {
        /// <summary>
        /// Set once to the local time in the constructor, so it records when the object was
        /// created, not when each point was added.
        /// </summary>
        private DateTime fechaPc;
        private DateTime fechaUCV;
        private String equipo;
        private float firmware;

        private String variable;
        private String unidad;
        private float valorMinimo, valorMaximo;

        /// <summary>
        /// Each inner list holds three boxed floats in this order: reference, measured value,
        /// error. Patron, ValorMedido and Error read them back by that position, so the order must
        /// not change.
        /// </summary>
        private List<List<object>> entradas;

        public Verificacion(DateTime fechaUCV, string equipo, float firmware, string variable, string unidad, float valorMinimo, float valorMaximo)
        {
            this.fechaUCV = fechaUCV;
            this.equipo = equipo;
            this.firmware = firmware;
            this.variable = variable;
            this.unidad = unidad;
            this.valorMaximo = valorMaximo;
            this.valorMinimo = valorMinimo;

            this.fechaPc = DateTime.Now;
            this.entradas = new List<List<object>>();
        }

        public void agregarPuntoVerificacion(float patron, float valor_medido)
        {
            // When the minimum is negative the span is max minus min; otherwise the span is max
            // alone, so the minimum is treated as zero. For example, -10..10 gives 20, and 4..20
            // also gives 20, not 16.
            float rango = (valorMinimo < 0) ? (this.ValorMaxima - this.ValorMinimo) : this.ValorMaxima;
            // With a span of 20, a reading of 10.5 against a reference of 10 gives 2.5. A span of
            // zero gives infinity or NaN, because float division does not throw.
            float error = (valor_medido - patron) / rango * 100.0f;
            object [] valor = {patron, valor_medido, error};
            entradas.Add(new List<object>(valor));
        }

        /// <summary>
        /// Only the points are cleared; the header values and fechaPc stay as they are.
        /// </summary>
        public void resetear()
        {
            entradas.Clear();
        }

        /// <summary>
        /// Valid indexes run from 0 to TotalPuntos - 1. Any other index makes the List indexer
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        public float Patron(int entrada)
        {
            return (float)entradas[entrada][0];
        }

        public float ValorMedido(int entrada)
        {
            return (float)entradas[entrada][1];
        }

        public float Error(int entrada)
        {
            return (float)entradas[entrada][2];
        }

        public virtual Reporte obtenerReporte()
        {
            // A new Reporte is built on every call, so calling this again does not duplicate rows.
            Reporte reporte = new Reporte(Resources.Verificacion);

            // The "00" format pads to at least two digits, so day 5 becomes "05" while a
            // four-digit year stays whole.
            reporte.cambiarValorVariable("pc_fecha", FechaPc.Day.ToString("00") + "/" + FechaPc.Month.ToString("00") + "/" + FechaPc.Year.ToString("00"));
            reporte.cambiarValorVariable("pc_hora", FechaPc.Hour.ToString("00") + ":" + FechaPc.Minute.ToString("00") + ":" + FechaPc.Second.ToString("00"));

            reporte.cambiarValorVariable("ucv_fecha", FechaUCV.Day.ToString("00") + "/" + FechaUCV.Month.ToString("00") + "/" + FechaUCV.Year.ToString("00"));
            reporte.cambiarValorVariable("ucv_hora", FechaUCV.Hour.ToString("00") + ":" + FechaUCV.Minute.ToString("00") + ":" + FechaUCV.Second.ToString("00"));

            reporte.cambiarValorVariable("equipo", equipo.ToString());
            reporte.cambiarValorVariable("ucv_firmware", Firmware.ToString());


            reporte.cambiarValorVariable("variable", Variable);

            reporte.cambiarValorVariable("unidad", Unidad);
            reporte.cambiarValorVariable("rango_0", ValorMinimo.ToString());
            reporte.cambiarValorVariable("rango_1", ValorMaxima.ToString());

            
            for (int i = 0; i < this.TotalPuntos; i++)
            {

                // Each value is right-aligned in eight characters with four decimals, so 2.5
                // becomes "  2.5000".
                reporte.agregarValor("CALIB_PATRON", String.Format("{0,8:0.0000}", Patron(i)));
                reporte.agregarValor("CALIB_VALOR_MEDIDO", String.Format("{0,8:0.0000}", ValorMedido(i)));
                reporte.agregarValor("CALIB_DIFERENCIA", String.Format("{0,8:0.0000}", Error(i)));

            }

            return reporte;
        }


        public DateTime FechaPc
        {
            get{
                return fechaPc;
            }
        }


        public DateTime FechaUCV
        {
            get{
                return fechaUCV;
            }
        }


        public float Firmware
        {
            get{
                return firmware;
            }
        }



        public string Variable
        {
            get{
                return variable;
            }
        }



        public string Unidad
        {
            get {
                return unidad;
            }

        }



        public float ValorMinimo
        {
            get {
                return this.valorMinimo;
            }
        }

        public float ValorMaxima
        {
            get {
                return this.valorMaximo;
            }
        }


        public int TotalPuntos
        {
            get
            {
                return entradas.Count;
            }
        }

        
    }
}
