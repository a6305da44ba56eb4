namespace Correctoras.src.forms
{
    partial class UIVerifCalib
    {

        private System.ComponentModel.IContainer components = null;


        #region Código generado por el Diseñador de Windows Forms

        private void InitializeComponent()
        {
            this.groupPatron = new System.Windows.Forms.GroupBox();
            this.labelUnidad1 = new System.Windows.Forms.Label();
            this.labelUnidad0 = new System.Windows.Forms.Label();
            this.labelValor = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textPatron = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupSumaVerificacion = new System.Windows.Forms.GroupBox();
            this.listSumario = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.buttonCerrar = new System.Windows.Forms.Button();
            this.buttonVerificar = new System.Windows.Forms.Button();
            this.buttonReiniciar = new System.Windows.Forms.Button();
            this.buttonGenerarReporte = new System.Windows.Forms.Button();
            this.groupPatron.SuspendLayout();
            this.groupSumaVerificacion.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupPatron
            // 
            this.groupPatron.Controls.Add(this.labelUnidad1);
            this.groupPatron.Controls.Add(this.labelUnidad0);
            this.groupPatron.Controls.Add(this.labelValor);
            this.groupPatron.Controls.Add(this.label2);
            this.groupPatron.Controls.Add(this.textPatron);
            this.groupPatron.Controls.Add(this.label1);
            this.groupPatron.Location = new System.Drawing.Point(9, 10);
            this.groupPatron.Margin = new System.Windows.Forms.Padding(2);
            this.groupPatron.Name = "groupPatron";
            this.groupPatron.Padding = new System.Windows.Forms.Padding(2);
            this.groupPatron.Size = new System.Drawing.Size(314, 49);
            this.groupPatron.TabIndex = 0;
            this.groupPatron.TabStop = false;
            this.groupPatron.Text = "Presiones de prueba";
            // 
            // labelUnidad1
            // 
            this.labelUnidad1.AutoSize = true;
            this.labelUnidad1.Location = new System.Drawing.Point(265, 24);
            this.labelUnidad1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelUnidad1.Name = "labelUnidad1";
            this.labelUnidad1.Size = new System.Drawing.Size(22, 13);
            this.labelUnidad1.TabIndex = 8;
            this.labelUnidad1.Text = "bar";
            // 
            // labelUnidad0
            // 
            this.labelUnidad0.AutoSize = true;
            this.labelUnidad0.Location = new System.Drawing.Point(99, 24);
            this.labelUnidad0.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelUnidad0.Name = "labelUnidad0";
            this.labelUnidad0.Size = new System.Drawing.Size(22, 13);
            this.labelUnidad0.TabIndex = 7;
            this.labelUnidad0.Text = "bar";
            // 
            // labelValor
            // 
            this.labelValor.AutoSize = true;
            this.labelValor.Location = new System.Drawing.Point(216, 24);
            this.labelValor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelValor.Name = "labelValor";
            this.labelValor.Size = new System.Drawing.Size(40, 13);
            this.labelValor.TabIndex = 3;
            this.labelValor.Text = "0.0000";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 24);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Valor medido:";
            // 
            // textPatron
            // 
            this.textPatron.Location = new System.Drawing.Point(44, 21);
            this.textPatron.Margin = new System.Windows.Forms.Padding(2);
            this.textPatron.Name = "textPatron";
            this.textPatron.Size = new System.Drawing.Size(51, 20);
            this.textPatron.TabIndex = 1;
            this.textPatron.TextChanged += new System.EventHandler(this.textPatron_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 24);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Patrón:";
            // 
            // groupSumaVerificacion
            // 
            this.groupSumaVerificacion.Controls.Add(this.listSumario);
            this.groupSumaVerificacion.Location = new System.Drawing.Point(9, 99);
            this.groupSumaVerificacion.Margin = new System.Windows.Forms.Padding(2);
            this.groupSumaVerificacion.Name = "groupSumaVerificacion";
            this.groupSumaVerificacion.Padding = new System.Windows.Forms.Padding(2);
            this.groupSumaVerificacion.Size = new System.Drawing.Size(318, 258);
            this.groupSumaVerificacion.TabIndex = 6;
            this.groupSumaVerificacion.TabStop = false;
            this.groupSumaVerificacion.Text = "Sumario de Verificación";
            // 
            // listSumario
            // 
            this.listSumario.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listSumario.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listSumario.FullRowSelect = true;
            this.listSumario.GridLines = true;
            this.listSumario.LabelWrap = false;
            this.listSumario.Location = new System.Drawing.Point(2, 15);
            this.listSumario.Margin = new System.Windows.Forms.Padding(2);
            this.listSumario.MultiSelect = false;
            this.listSumario.Name = "listSumario";
            this.listSumario.Size = new System.Drawing.Size(314, 241);
            this.listSumario.TabIndex = 0;
            this.listSumario.UseCompatibleStateImageBehavior = false;
            this.listSumario.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Patrón";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Valor medido";
            this.columnHeader2.Width = 114;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Error % FE";
            this.columnHeader3.Width = 145;
            // 
            // buttonCerrar
            // 
            this.buttonCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCerrar.Location = new System.Drawing.Point(270, 364);
            this.buttonCerrar.Margin = new System.Windows.Forms.Padding(2);
            this.buttonCerrar.Name = "buttonCerrar";
            this.buttonCerrar.Size = new System.Drawing.Size(56, 25);
            this.buttonCerrar.TabIndex = 7;
            this.buttonCerrar.Text = "Cerrar";
            this.buttonCerrar.UseVisualStyleBackColor = true;
            this.buttonCerrar.Click += new System.EventHandler(this.buttonCerrar_Click);
            // 
            // buttonVerificar
            // 
            this.buttonVerificar.Location = new System.Drawing.Point(110, 69);
            this.buttonVerificar.Margin = new System.Windows.Forms.Padding(2);
            this.buttonVerificar.Name = "buttonVerificar";
            this.buttonVerificar.Size = new System.Drawing.Size(56, 25);
            this.buttonVerificar.TabIndex = 8;
            this.buttonVerificar.Text = "Verificar";
            this.buttonVerificar.UseVisualStyleBackColor = true;
            this.buttonVerificar.Click += new System.EventHandler(this.buttonVerificar_Click);
            // 
            // buttonReiniciar
            // 
            this.buttonReiniciar.Location = new System.Drawing.Point(171, 69);
            this.buttonReiniciar.Margin = new System.Windows.Forms.Padding(2);
            this.buttonReiniciar.Name = "buttonReiniciar";
            this.buttonReiniciar.Size = new System.Drawing.Size(56, 25);
            this.buttonReiniciar.TabIndex = 9;
            this.buttonReiniciar.Text = "Reiniciar";
            this.buttonReiniciar.UseVisualStyleBackColor = true;
            this.buttonReiniciar.Click += new System.EventHandler(this.buttonReiniciar_Click);
            // 
            // buttonGenerarReporte
            // 
            this.buttonGenerarReporte.Location = new System.Drawing.Point(8, 364);
            this.buttonGenerarReporte.Margin = new System.Windows.Forms.Padding(2);
            this.buttonGenerarReporte.Name = "buttonGenerarReporte";
            this.buttonGenerarReporte.Size = new System.Drawing.Size(104, 25);
            this.buttonGenerarReporte.TabIndex = 10;
            this.buttonGenerarReporte.Text = "Generar Reporte";
            this.buttonGenerarReporte.UseVisualStyleBackColor = true;
            this.buttonGenerarReporte.Click += new System.EventHandler(this.buttonGenerarReporte_Click);
            // 
            // UIVerifCalib
            // 
            this.AcceptButton = this.buttonVerificar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCerrar;
            this.ClientSize = new System.Drawing.Size(338, 397);
            this.Controls.Add(this.buttonGenerarReporte);
            this.Controls.Add(this.buttonReiniciar);
            this.Controls.Add(this.buttonVerificar);
            this.Controls.Add(this.buttonCerrar);
            this.Controls.Add(this.groupSumaVerificacion);
            this.Controls.Add(this.groupPatron);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UIVerifCalib";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Verificación de calibración de presión";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UIVerifCalibPresion_OnFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UIVerifCalibPresion_OnFormClosed);
            this.Load += new System.EventHandler(this.UIVerifCalibPresion_Load);
            this.groupPatron.ResumeLayout(false);
            this.groupPatron.PerformLayout();
            this.groupSumaVerificacion.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label labelValor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelUnidad1;
        private System.Windows.Forms.Label labelUnidad0;
        protected System.Windows.Forms.TextBox textPatron;
        protected System.Windows.Forms.Button buttonCerrar;
        protected System.Windows.Forms.Button buttonVerificar;
        protected System.Windows.Forms.Button buttonReiniciar;
        protected System.Windows.Forms.Button buttonGenerarReporte;
        protected System.Windows.Forms.ListView listSumario;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        protected System.Windows.Forms.GroupBox groupPatron;
        protected System.Windows.Forms.GroupBox groupSumaVerificacion;
    }
}
