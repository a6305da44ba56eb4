/*
 * Auxiliary-pressure calibration dialog for a UCV_117_Ver01. It passes the fixed values 28 and 26
 * to UICalibracion and answers each request for a reading with PresionAuxAD.
 */
using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;

namespace Correctoras.src.forms.UIUCV
{
    internal class UICalibracionPresionAux : UICalibracion
    {
        public UICalibracionPresionAux(Calibracion calibracion, UCV_117_Ver01 c)
            : base(calibracion, c, 28, 26)
        {
            this.OnValorRecibido += new UICalibracion.ValorRecibido(valorRecibido);
            this.Text = "Calibración de presión auxiliar...";
        }

        private void valorRecibido(out ushort valorAD)
        {
            // The cast expects the UCV_117_Ver01 given to the constructor.
            valorAD = ((UCV_117_Ver01)this.correctora).PresionAuxAD;
        }
    }
}
