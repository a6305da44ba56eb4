/*
 * Temperature verification dialog. It passes fixed arguments and a title to UIVerifCalib, and
 * returns the model's TemperaturaValor whenever a value is requested.
 */
using Correctoras.src.core;

namespace Correctoras.src.forms.UIUCV
{
    internal class UIVerificTemperatura : UIVerifCalib
    {
        public UIVerificTemperatura(Calibracion calib, UCV_117 c)
            : base(calib, c, 7, 15, "Temperatura")
        {
            this.OnValorRecibido += new UIVerifCalib.ValorRecibido(recibirValor);
            this.Text = "Verificación de temperatura...";
        }

        private void recibirValor(out float valor)
        {
            valor = ((UCV_117)this.correctora).TemperaturaValor;
        }
    }
}
