using System;
using System.Windows.Forms;

using Correctoras.src.core;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Version 02 of the normalization options form
    /// </summary>
    internal class UICromaNormVer02 : UICromaNorm
    {
        /// <summary>
        /// Constructor, loads the form
        /// </summary>
        /// <param name="c">Owning device</param>
        public UICromaNormVer02(Correctora c)
            : base(c)
        {
        }

        /// <summary>
        /// Method that gets launched when the Force normalization button gets clicked
        /// </summary>
        /// <param name="sender">Form sender object</param>
        /// <param name="e">Click event</param>
        protected override void btnForzarNorm_Click(object sender, EventArgs e)
        {
            correctora.forzarNormalizacion();

            cerrarOk = true;
            Close();
        }

        /// <summary>
        /// Method that gets launched when the Methane normalization button gets clicked
        /// </summary>
        /// <param name="sender">Form sender object</param>
        /// <param name="e">Click event</param>
        protected override void btnNormalMet_Click(object sender, EventArgs e)
        {
            try
            {
                correctora.normalizarPorMetano();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DalvaRa", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            cerrarOk = true;
            Close();
        }

        /// <summary>
        /// Method that gets launched when the form is opened
        /// </summary>
        /// <param name="sender">Form sender object</param>
        /// <param name="e">Opening event</param>
        protected override void UICromaNorm_Load(object sender, EventArgs e)
        {
            btnForzarNorm.Enabled = correctora.noNormalizado() != 0;
        }

        /// <summary>
        /// Method that gets launched when the user tries to close the form
        /// </summary>
        /// <param name="sender">Form sender object</param>
        /// <param name="e">Closing event</param>
        protected override void UICromaNorm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !cerrarOk;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
