/*
 * Adapts the base verification form to temperature: it passes 7, 15 and "Temperatura" to
 * UIVerifCalib and subscribes recibirTemp to OnValorRecibido, so each time the base raises that
 * event it reads the CFI_103 held in correctora.
 */
using System.ComponentModel;
using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;
using Correctoras.src.forms.UIUCV;

namespace Correctoras.src.forms.UICFI103
{
    internal class UIVerificTemperatura : UIVerifCalib
    {
        private System.ComponentModel.IContainer components = null;

        public UIVerificTemperatura(Calibracion calib, CFI_103 c)
            : base(calib, c, 7, 15, "Temperatura")
        {
            InitializeComponent();
            // añado este método en tiempo de desarrollo y lo asocio manualmente 
            this.OnValorRecibido += new ValorRecibido(recibirTemp); 
            this.Text = "Verificación de temperatura...";
        }

        /// <summary>
        /// Returns TemperaturaValor through the out parameter, as ValorRecibido requires; the
        /// property is read again on every call.
        /// </summary>
        private void recibirTemp(out float temp)
        {
            CFI_103 c = (CFI_103)this.correctora;
            temp = c.TemperaturaValor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
