/*
 * Pressure calibration dialog. It passes the fixed values 8 and 18 to UICalibracion and answers
 * each request for a reading with the device's PresionAD.
 */
using Correctoras.src.core;

namespace Correctoras.src.forms.UIUCV
{
    internal class UICalibracionPresion : UICalibracion
    {
        public UICalibracionPresion(Calibracion calibracion, UCV_117 c)
            : base(calibracion, c, 8, 18)
        {
            this.OnValorRecibido += new UICalibracion.ValorRecibido(valorRecibido);
            this.Text = "Calibración de presión...";
        }

        private void valorRecibido(out ushort valorAD)
        {
            // The cast expects the UCV_117 given to the constructor.
            valorAD = ((UCV_117)this.correctora).PresionAD;
        }
    }
}
