/*
 * Temperature calibration dialog. It passes the fixed values 7 and 16 to UICalibracion and answers
 * each request for a reading with the device's TemperaturaAD.
 */
using Correctoras.src.core;

namespace Correctoras.src.forms.UIUCV
{
    internal class UICalibracionTemperatura : UICalibracion
    {
        public UICalibracionTemperatura(Calibracion calibracion, UCV_117 c)
            : base(calibracion, c, 7, 16)
        {
            this.OnValorRecibido += new UICalibracion.ValorRecibido(valorRecibido);
            this.Text = "Calibración de temperatura...";
        }

        private void valorRecibido(out ushort valorAD)
        {
            // The cast expects the UCV_117 given to the constructor.
            valorAD = ((UCV_117)this.correctora).TemperaturaAD;
        }
    }
}
