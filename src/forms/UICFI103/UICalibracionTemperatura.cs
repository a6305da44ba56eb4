/*
 * Temperature calibration form for a CFI_103, built on UICalibracion. Whenever its OnValorRecibido
 * event is raised, it supplies the device's raw TemperaturaAD reading through an out parameter.
 */
using System.Windows.Forms;
using System.Resources;


using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;
using Correctoras.src.forms;

namespace Correctoras.src.forms.UICFI103
{
    internal class UICalibracionTemperatura : UICalibracion
    {
        private System.ComponentModel.IContainer components;

        public UICalibracionTemperatura(Calibracion calibracion, CFI_103 c)
            : base(calibracion, c, 7, 16)
        {
            InitializeComponent();
            // Each raise of OnValorRecibido gets its out value from valorRecibido.
            this.OnValorRecibido += new UICalibracion.ValorRecibido(valorRecibido);
            this.Text = "Calibración de temperatura...";
        }

        public CFI_103 Correctora
        {
            // The cast throws InvalidCastException if the inherited correctora field holds
            // anything other than a CFI_103.
            get { return (CFI_103)this.correctora; }
        }

        private void valorRecibido(out ushort valorAD)
        {
            valorAD = Correctora.TemperaturaAD;
        }

        protected override void Dispose(bool disposing)
        {
            // Components are freed only when disposing is true, and base.Dispose always runs last.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
