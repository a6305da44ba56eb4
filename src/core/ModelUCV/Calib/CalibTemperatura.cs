/*
 * Temperature calibration whose values are held in a current unit and encoded in a fixed base
 * unit. ReasignarUnidadActual replaces only the current unit, from slot 1 of the shared unit
 * array, then hands the array to the base class. ToByteArray writes every converted value, then
 * every adc reading, in row order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Correctoras.src.core.Unidades;

namespace Correctoras.src.core.ModelUCV.Calib
{
    public class CalibTemperatura : Calibracion
    {
        private Unidad unidadBase;
        private Unidad unidadActual;

        public CalibTemperatura(string nombre, Grupo grupo, Unidad unidadBase, Unidad unidadActual) : base(nombre, grupo)
        {
            this.unidadBase = unidadBase;
            this.unidadActual = unidadActual;
        }

        public override void ReasignarUnidadActual(Unidad[] unidades)
        {
            unidadActual = unidades[1];
            base.ReasignarUnidadActual(unidades);
        }

        public override byte[] ToByteArray()
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < this.Items.Count; i++)
            {
                // Converts from current to base unit, the same direction ConfiguracionAlarma uses
                // when encoding; BitConverter emits each float as 4 bytes in machine byte order.
                float f = (float)FabricaUnidades.Convertir(unidadActual, unidadBase, valor(i));
                bytes.AddRange(BitConverter.GetBytes(f));
            }
            for (int i = 0; i < this.Items.Count; i++)
                bytes.AddRange(BitConverter.GetBytes(adc(i)));
            return bytes.ToArray();
        }
    }
}
