/*
 * Keeps a table of calibration points where each row holds a magnitude name, the current value and
 * ADC reading, and the previous value and ADC reading. The typed getters and setters read and
 * write the base class's row arrays at fixed positions 0 to 4, so those positions must match the
 * column order given to the base constructor. Primera and Segunda build new Calibracion objects
 * from the current or previous columns and tag each entry with the stored unit. Primera's setter
 * writes values back into the rows, and ToByteArray packs the numeric columns into a byte array
 * one column at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Correctoras.src.core.ModelCFI
{
    public class CalibracionHistorica : VariableLista
    {

        /// <summary>
        /// Added to each entry of the Calibracion copies; ToByteArray does not write it.
        /// </summary>
        private String undidad;

        //Calibracion generica
        public CalibracionHistorica(String nombre, String unidad, Grupo grupo) :
            base(nombre, 1, 1, grupo, new String[] { "Magnitud", "Valor", "ADC", "Valor anterior", "ADC Anterior" })
        {
            this.undidad = unidad;
        }

        #region gestion
        public void agregarEntrada(String magnitud, float valor, ushort ADC, float valorAnterior, ushort ADCAnterior)
        {
            // Element order must match the column names passed to the base constructor, because
            // the getters read and unbox by these indexes.
            Object[] entrada = new Object[] { magnitud, valor, ADC, valorAnterior, ADCAnterior };
            base.AgregarEntrada(entrada);
        }

        public String magnitud(int entrada)
        {
            return (String)this.Items[entrada][0];
        }

        public void setMagnitud(int entrada, String valor)
        {
            this.Items[entrada][0] = valor;
        }

        public float valor(int entrada)
        {
            // Unboxing works only if the stored object is exactly a float; a double or int written
            // straight into Items would throw InvalidCastException.
            return (float)this.Items[entrada][1];
        }

        public void setValor(int entrada, float valor)
        {
            this.Items[entrada][1] = valor;
        }

        public float valorAnterior(int entrada)
        {
            return (float)this.Items[entrada][3];
        }

        public void setValorAnterior(int entrada, float valor)
        {
            this.Items[entrada][3] = valor;
        }

        public ushort adc(int entrada)
        {
            return (ushort)this.Items[entrada][2];
        }

        public void setAdc(int entrada, ushort adc)
        {
            this.Items[entrada][2] = adc;
        }

        public ushort adcAnterior(int entrada)
        {
            return (ushort)this.Items[entrada][4];
        }

        public void setAdcAnterior(int entrada, ushort adc)
        {
            this.Items[entrada][4] = adc;
        }

        #endregion

        #region Copias de calibraciones
        public Calibracion Primera
        {
            get
            {
                //debo de retornar una copia de mi primera calibracion ...hasta redimencionar
                Calibracion cal = new Calibracion("PrimeraCalibracion", null);
                for (int i = 0; i < this.Items.Count; i++)
                {
                    // Builds the first calibration from the current value and current ADC columns,
                    // one entry per row.
                    cal.agregarEntrada(this.magnitud(i), this.valor(i), this.adc(i), this.undidad);
                }
                return cal;
            }
            set
            {
                //Solo actualiza los valores no altera las cosas base como las unidades en que esta una calibracion
                for (int i = 0; i < this.Items.Count; i++)
                {
                    // Copies every column of value except its last, position by position, into the
                    // same row here, so value's leading columns must line up with this table's;
                    // value needs at least as many rows as this table.
                    for (int j = 0; j < (value.Columnas.Length-1); j++) //esto me exlcuye la unidad
                    {
                        this.Items[i][j] = value.Items[i][j];
                    }                    
                }
            }
        }

        public Calibracion Segunda
        {
            get
            {
                //Devuelve una copia de la calibracion anterior
                Calibracion cal = new Calibracion("SegundaCalibracion", null);
                for (int i = 0; i < this.Items.Count; i++)
                {
                    // Builds the second calibration from the previous value and previous ADC
                    // columns instead.
                    cal.agregarEntrada(this.magnitud(i), this.valorAnterior(i), this.adcAnterior(i), this.undidad);
                }
                return cal;
            }
        }
        #endregion

        #region Memoria

        public override byte[] ToByteArray()
        {
            // The layout is every current value (4-byte float), then every ADC (2-byte ushort),
            // then the previous values, then the previous ADCs, in machine byte order; for
            // example, 3 rows give 12+6+12+6 = 36 bytes.
            List<Byte> temp = new List<Byte>();

            ///VALOR de calibracion sin unidades
            for (int i = 0; i < this.Items.Count; i++)
            {
                temp.AddRange(BitConverter.GetBytes(this.valor(i)));
            }

            for (int i = 0; i < this.Items.Count; i++)
            {
                temp.AddRange(BitConverter.GetBytes(this.adc(i)));
            }

            for (int i = 0; i < this.Items.Count; i++)
            {
                temp.AddRange(BitConverter.GetBytes(this.valorAnterior(i)));
            }

            for (int i = 0; i < this.Items.Count; i++)
            {
                temp.AddRange(BitConverter.GetBytes(this.adcAnterior(i)));
            }

            return temp.ToArray();
        }
        #endregion
    }
}
