/*
 * Calibration form for a CFI_103's differential pressure, built on UICalibracion. Whenever its
 * OnValorRecibido event is raised, it answers with the device's raw PresionDiferencialAD reading
 * through an out parameter.
 */
using System.Windows.Forms;
using System.Resources;


using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;

using Correctoras.src.forms;

namespace Correctoras.src.forms.UICFI103
{
    internal class UICalibracionPresionDiferencial : UICalibracion
    {
        private System.ComponentModel.IContainer components;

        public UICalibracionPresionDiferencial(Calibracion calibracion, CFI_103 c)
            : base(calibracion, c, 36, 26)
        {
            InitializeComponent();
            // Each raise of OnValorRecibido gets its out value from valorRecibido.
            this.OnValorRecibido += new UICalibracion.ValorRecibido(valorRecibido);
            this.Text = "Calibración de presión diferencial...";
        }

        public CFI_103 Correctora
        {
            // The cast throws InvalidCastException if the inherited correctora field holds
            // anything other than a CFI_103.
            get { return (CFI_103)this.correctora; }
        }
        
        private void valorRecibido(out ushort valorAD)
        {
            valorAD = Correctora.PresionDiferencialAD;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is freed only on explicit disposal, while base.Dispose runs
            // in either case.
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
