/*
 * Adapts the base verification form to pressure: it passes 8, 15 and "Presión" to UIVerifCalib and
 * subscribes recibiPresion to OnValorRecibido, so each time the base raises that event it reads
 * the CFI_103 held in correctora.
 */
using System.ComponentModel;
using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;
using Correctoras.src.forms.UIUCV;

namespace Correctoras.src.forms.UICFI103
{
    internal class UIVerificPresion : UIVerifCalib
    {
        private System.ComponentModel.IContainer components = null;

        public UIVerificPresion(Calibracion calib, CFI_103 c)
            : base(calib, c, 8, 15, "Presión")
        {
            InitializeComponent();
            // añado este método en tiempo de desarrollo y lo asocio manualmente 
            this.OnValorRecibido += new ValorRecibido(recibiPresion); 
            this.Text = "Verificación de presión...";
        }

        /// <summary>
        /// Returns PresionValor through the out parameter, as ValorRecibido requires; the property
        /// is read again on every call.
        /// </summary>
        private void recibiPresion(out float presion)
        {
            CFI_103 c = (CFI_103)this.correctora;
            presion = c.PresionValor;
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
