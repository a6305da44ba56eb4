namespace Correctoras.src.forms.UICFI103
{
    partial class UIReporteAuditable
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            correctora.OnInicioDescarga -= inicioDescargaHistorico;
            correctora.OnFinDescargaHistorico -= finalDescargaHistorico;
            correctora.OnCancelarDescargaHistorico -= cancelarDescargaHistorico;
            correctora.OnErrorAuditable -= errorReporteAuditable;

            correctora.quitarAntesDeEjecFuncion(41, antesLeerEventos);
            correctora.quitarDespuesDeEjecFuncion(41, despuesLeerEventos);
            correctora.quitarAntesDeEjecFuncion(44, antesLeerAlarmas);
            correctora.quitarDespuesDeEjecFuncion(44, despuesLeerAlarmas);

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.grpHistoricos = new System.Windows.Forms.GroupBox();
            this.nupDiariosHasta = new System.Windows.Forms.NumericUpDown();
            this.lblDiariosHasta = new System.Windows.Forms.Label();
            this.nupDiariosDesde = new System.Windows.Forms.NumericUpDown();
            this.lblDiariosDesde = new System.Windows.Forms.Label();
            this.checkDiarios = new System.Windows.Forms.CheckBox();
            this.nupHorariosHasta = new System.Windows.Forms.NumericUpDown();
            this.lblHorariosHasta = new System.Windows.Forms.Label();
            this.nupHorariosDesde = new System.Windows.Forms.NumericUpDown();
            this.lblHorariosDesde = new System.Windows.Forms.Label();
            this.checkHorarios = new System.Windows.Forms.CheckBox();
            this.grpEventoAlarma = new System.Windows.Forms.GroupBox();
            this.nupAlarmasPag = new System.Windows.Forms.NumericUpDown();
            this.lblAlarmasPaginas = new System.Windows.Forms.Label();
            this.checkAlarmas = new System.Windows.Forms.CheckBox();
            this.nupEventosPag = new System.Windows.Forms.NumericUpDown();
            this.lblEventosPaginas = new System.Windows.Forms.Label();
            this.checkEventos = new System.Windows.Forms.CheckBox();
            this.gprCorrectora = new System.Windows.Forms.GroupBox();
            this.checkCorrectora = new System.Windows.Forms.CheckBox();
            this.botonGenerar = new System.Windows.Forms.Button();
            this.botonCerrar = new System.Windows.Forms.Button();
            this.botonCancelar = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpSalida = new System.Windows.Forms.GroupBox();
            this.textboxSalida = new System.Windows.Forms.TextBox();
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.grpCroma = new System.Windows.Forms.GroupBox();
            this.nupDiariosCromaHasta = new System.Windows.Forms.NumericUpDown();
            this.lblCromaDiaHasta = new System.Windows.Forms.Label();
            this.nupDiariosCromaDesde = new System.Windows.Forms.NumericUpDown();
            this.lblCromaDiaDesde = new System.Windows.Forms.Label();
            this.cromaDiarioCheck = new System.Windows.Forms.CheckBox();
            this.nupHorariosCromaHasta = new System.Windows.Forms.NumericUpDown();
            this.lblCromaHoraHasta = new System.Windows.Forms.Label();
            this.nupHorariosCromaDesde = new System.Windows.Forms.NumericUpDown();
            this.lblCromaHoraDesde = new System.Windows.Forms.Label();
            this.cromaHorarioCheck = new System.Windows.Forms.CheckBox();
            this.grpHistoricos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupDiariosHasta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupDiariosDesde)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupHorariosHasta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupHorariosDesde)).BeginInit();
            this.grpEventoAlarma.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupAlarmasPag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupEventosPag)).BeginInit();
            this.gprCorrectora.SuspendLayout();
            this.grpSalida.SuspendLayout();
            this.grpCroma.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupDiariosCromaHasta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupDiariosCromaDesde)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupHorariosCromaHasta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupHorariosCromaDesde)).BeginInit();
            this.SuspendLayout();
            // 
            // grpHistoricos
            // 
            this.grpHistoricos.Controls.Add(this.nupDiariosHasta);
            this.grpHistoricos.Controls.Add(this.lblDiariosHasta);
            this.grpHistoricos.Controls.Add(this.nupDiariosDesde);
            this.grpHistoricos.Controls.Add(this.lblDiariosDesde);
            this.grpHistoricos.Controls.Add(this.checkDiarios);
            this.grpHistoricos.Controls.Add(this.nupHorariosHasta);
            this.grpHistoricos.Controls.Add(this.lblHorariosHasta);
            this.grpHistoricos.Controls.Add(this.nupHorariosDesde);
            this.grpHistoricos.Controls.Add(this.lblHorariosDesde);
            this.grpHistoricos.Controls.Add(this.checkHorarios);
            this.grpHistoricos.Location = new System.Drawing.Point(6, 58);
            this.grpHistoricos.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.grpHistoricos.Name = "grpHistoricos";
            this.grpHistoricos.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.grpHistoricos.Size = new System.Drawing.Size(240, 110);
            this.grpHistoricos.TabIndex = 0;
            this.grpHistoricos.TabStop = false;
            this.grpHistoricos.Text = "Historicos";
            // 
            // nupDiariosHasta
            // 
            this.nupDiariosHasta.Location = new System.Drawing.Point(168, 84);
            this.nupDiariosHasta.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupDiariosHasta.Name = "nupDiariosHasta";
            this.nupDiariosHasta.Size = new System.Drawing.Size(67, 20);
            this.nupDiariosHasta.TabIndex = 9;
            // 
            // lblDiariosHasta
            // 
            this.lblDiariosHasta.AutoSize = true;
            this.lblDiariosHasta.Location = new System.Drawing.Point(126, 84);
            this.lblDiariosHasta.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDiariosHasta.Name = "lblDiariosHasta";
            this.lblDiariosHasta.Size = new System.Drawing.Size(38, 13);
            this.lblDiariosHasta.TabIndex = 8;
            this.lblDiariosHasta.Text = "Hasta:";
            this.lblDiariosHasta.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nupDiariosDesde
            // 
            this.nupDiariosDesde.Location = new System.Drawing.Point(48, 84);
            this.nupDiariosDesde.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupDiariosDesde.Name = "nupDiariosDesde";
            this.nupDiariosDesde.Size = new System.Drawing.Size(67, 20);
            this.nupDiariosDesde.TabIndex = 7;
            this.nupDiariosDesde.ValueChanged += new System.EventHandler(this.nupDiariosDesde_ValueChanged);
            // 
            // lblDiariosDesde
            // 
            this.lblDiariosDesde.AutoSize = true;
            this.lblDiariosDesde.Location = new System.Drawing.Point(6, 84);
            this.lblDiariosDesde.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDiariosDesde.Name = "lblDiariosDesde";
            this.lblDiariosDesde.Size = new System.Drawing.Size(41, 13);
            this.lblDiariosDesde.TabIndex = 6;
            this.lblDiariosDesde.Text = "Desde:";
            this.lblDiariosDesde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkDiarios
            // 
            this.checkDiarios.AutoSize = true;
            this.checkDiarios.Checked = true;
            this.checkDiarios.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkDiarios.Location = new System.Drawing.Point(8, 65);
            this.checkDiarios.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkDiarios.Name = "checkDiarios";
            this.checkDiarios.Size = new System.Drawing.Size(58, 17);
            this.checkDiarios.TabIndex = 5;
            this.checkDiarios.Text = "Diarios";
            this.checkDiarios.UseVisualStyleBackColor = true;
            this.checkDiarios.CheckedChanged += new System.EventHandler(this.checkDiarios_CheckedChanged);
            // 
            // nupHorariosHasta
            // 
            this.nupHorariosHasta.Location = new System.Drawing.Point(168, 39);
            this.nupHorariosHasta.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupHorariosHasta.Name = "nupHorariosHasta";
            this.nupHorariosHasta.Size = new System.Drawing.Size(67, 20);
            this.nupHorariosHasta.TabIndex = 4;
            this.nupHorariosHasta.VisibleChanged += new System.EventHandler(this.nupHorariosHasta_VisibleChanged);
            this.nupHorariosHasta.ValueChanged += new System.EventHandler(this.nupHorariosHasta_ValueChanged);
            // 
            // lblHorariosHasta
            // 
            this.lblHorariosHasta.AutoSize = true;
            this.lblHorariosHasta.Location = new System.Drawing.Point(126, 39);
            this.lblHorariosHasta.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblHorariosHasta.Name = "lblHorariosHasta";
            this.lblHorariosHasta.Size = new System.Drawing.Size(38, 13);
            this.lblHorariosHasta.TabIndex = 3;
            this.lblHorariosHasta.Text = "Hasta:";
            this.lblHorariosHasta.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nupHorariosDesde
            // 
            this.nupHorariosDesde.Location = new System.Drawing.Point(48, 39);
            this.nupHorariosDesde.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupHorariosDesde.Name = "nupHorariosDesde";
            this.nupHorariosDesde.Size = new System.Drawing.Size(67, 20);
            this.nupHorariosDesde.TabIndex = 2;
            this.nupHorariosDesde.ValueChanged += new System.EventHandler(this.nupHorariosDesde_ValueChanged);
            // 
            // lblHorariosDesde
            // 
            this.lblHorariosDesde.AutoSize = true;
            this.lblHorariosDesde.Location = new System.Drawing.Point(6, 39);
            this.lblHorariosDesde.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblHorariosDesde.Name = "lblHorariosDesde";
            this.lblHorariosDesde.Size = new System.Drawing.Size(41, 13);
            this.lblHorariosDesde.TabIndex = 1;
            this.lblHorariosDesde.Text = "Desde:";
            this.lblHorariosDesde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkHorarios
            // 
            this.checkHorarios.AutoSize = true;
            this.checkHorarios.Checked = true;
            this.checkHorarios.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkHorarios.Location = new System.Drawing.Point(8, 20);
            this.checkHorarios.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkHorarios.Name = "checkHorarios";
            this.checkHorarios.Size = new System.Drawing.Size(65, 17);
            this.checkHorarios.TabIndex = 0;
            this.checkHorarios.Text = "Horarios";
            this.checkHorarios.UseVisualStyleBackColor = true;
            this.checkHorarios.CheckedChanged += new System.EventHandler(this.checkHorarios_CheckedChanged);
            // 
            // grpEventoAlarma
            // 
            this.grpEventoAlarma.Controls.Add(this.nupAlarmasPag);
            this.grpEventoAlarma.Controls.Add(this.lblAlarmasPaginas);
            this.grpEventoAlarma.Controls.Add(this.checkAlarmas);
            this.grpEventoAlarma.Controls.Add(this.nupEventosPag);
            this.grpEventoAlarma.Controls.Add(this.lblEventosPaginas);
            this.grpEventoAlarma.Controls.Add(this.checkEventos);
            this.grpEventoAlarma.Location = new System.Drawing.Point(6, 176);
            this.grpEventoAlarma.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.grpEventoAlarma.Name = "grpEventoAlarma";
            this.grpEventoAlarma.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.grpEventoAlarma.Size = new System.Drawing.Size(240, 65);
            this.grpEventoAlarma.TabIndex = 1;
            this.grpEventoAlarma.TabStop = false;
            this.grpEventoAlarma.Text = "Eventos y alarmas";
            // 
            // nupAlarmasPag
            // 
            this.nupAlarmasPag.Location = new System.Drawing.Point(174, 39);
            this.nupAlarmasPag.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupAlarmasPag.Name = "nupAlarmasPag";
            this.nupAlarmasPag.Size = new System.Drawing.Size(61, 20);
            this.nupAlarmasPag.TabIndex = 5;
            // 
            // lblAlarmasPaginas
            // 
            this.lblAlarmasPaginas.AutoSize = true;
            this.lblAlarmasPaginas.Location = new System.Drawing.Point(126, 39);
            this.lblAlarmasPaginas.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAlarmasPaginas.Name = "lblAlarmasPaginas";
            this.lblAlarmasPaginas.Size = new System.Drawing.Size(48, 13);
            this.lblAlarmasPaginas.TabIndex = 4;
            this.lblAlarmasPaginas.Text = "Páginas:";
            // 
            // checkAlarmas
            // 
            this.checkAlarmas.AutoSize = true;
            this.checkAlarmas.Checked = true;
            this.checkAlarmas.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkAlarmas.Location = new System.Drawing.Point(128, 20);
            this.checkAlarmas.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkAlarmas.Name = "checkAlarmas";
            this.checkAlarmas.Size = new System.Drawing.Size(63, 17);
            this.checkAlarmas.TabIndex = 3;
            this.checkAlarmas.Text = "Alarmas";
            this.checkAlarmas.UseVisualStyleBackColor = true;
            this.checkAlarmas.CheckedChanged += new System.EventHandler(this.checkAlarmas_CheckedChanged);
            // 
            // nupEventosPag
            // 
            this.nupEventosPag.Location = new System.Drawing.Point(54, 39);
            this.nupEventosPag.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupEventosPag.Name = "nupEventosPag";
            this.nupEventosPag.Size = new System.Drawing.Size(55, 20);
            this.nupEventosPag.TabIndex = 2;
            // 
            // lblEventosPaginas
            // 
            this.lblEventosPaginas.AutoSize = true;
            this.lblEventosPaginas.Location = new System.Drawing.Point(6, 39);
            this.lblEventosPaginas.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEventosPaginas.Name = "lblEventosPaginas";
            this.lblEventosPaginas.Size = new System.Drawing.Size(48, 13);
            this.lblEventosPaginas.TabIndex = 1;
            this.lblEventosPaginas.Text = "Páginas:";
            // 
            // checkEventos
            // 
            this.checkEventos.AutoSize = true;
            this.checkEventos.Checked = true;
            this.checkEventos.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkEventos.Location = new System.Drawing.Point(8, 20);
            this.checkEventos.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkEventos.Name = "checkEventos";
            this.checkEventos.Size = new System.Drawing.Size(65, 17);
            this.checkEventos.TabIndex = 0;
            this.checkEventos.Text = "Eventos";
            this.checkEventos.UseVisualStyleBackColor = true;
            this.checkEventos.CheckedChanged += new System.EventHandler(this.checkEventos_CheckedChanged);
            // 
            // gprCorrectora
            // 
            this.gprCorrectora.Controls.Add(this.checkCorrectora);
            this.gprCorrectora.Location = new System.Drawing.Point(252, 176);
            this.gprCorrectora.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gprCorrectora.Name = "gprCorrectora";
            this.gprCorrectora.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gprCorrectora.Size = new System.Drawing.Size(240, 65);
            this.gprCorrectora.TabIndex = 2;
            this.gprCorrectora.TabStop = false;
            this.gprCorrectora.Text = "Correctora";
            // 
            // checkCorrectora
            // 
            this.checkCorrectora.AutoSize = true;
            this.checkCorrectora.Checked = true;
            this.checkCorrectora.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkCorrectora.Location = new System.Drawing.Point(6, 26);
            this.checkCorrectora.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.checkCorrectora.Name = "checkCorrectora";
            this.checkCorrectora.Size = new System.Drawing.Size(123, 17);
            this.checkCorrectora.TabIndex = 1;
            this.checkCorrectora.Text = "Configuración actual";
            this.checkCorrectora.UseVisualStyleBackColor = true;
            this.checkCorrectora.CheckedChanged += new System.EventHandler(this.checkCorrectora_CheckedChanged);
            // 
            // botonGenerar
            // 
            this.botonGenerar.Location = new System.Drawing.Point(5, 266);
            this.botonGenerar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.botonGenerar.Name = "botonGenerar";
            this.botonGenerar.Size = new System.Drawing.Size(61, 26);
            this.botonGenerar.TabIndex = 3;
            this.botonGenerar.Text = "Generar";
            this.botonGenerar.UseVisualStyleBackColor = true;
            this.botonGenerar.Click += new System.EventHandler(this.botonGenerar_Click);
            // 
            // botonCerrar
            // 
            this.botonCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.botonCerrar.Location = new System.Drawing.Point(432, 266);
            this.botonCerrar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.botonCerrar.Name = "botonCerrar";
            this.botonCerrar.Size = new System.Drawing.Size(59, 26);
            this.botonCerrar.TabIndex = 4;
            this.botonCerrar.Text = "Cerrar";
            this.botonCerrar.UseVisualStyleBackColor = true;
            // 
            // botonCancelar
            // 
            this.botonCancelar.Location = new System.Drawing.Point(72, 266);
            this.botonCancelar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.botonCancelar.Name = "botonCancelar";
            this.botonCancelar.Size = new System.Drawing.Size(60, 26);
            this.botonCancelar.TabIndex = 6;
            this.botonCancelar.Text = "Cancelar";
            this.botonCancelar.UseVisualStyleBackColor = true;
            this.botonCancelar.Click += new System.EventHandler(this.botonCancelar_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(6, 247);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(22, 13);
            this.lblStatus.TabIndex = 7;
            this.lblStatus.Text = "[...]";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 20);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Archivo:";
            // 
            // grpSalida
            // 
            this.grpSalida.Controls.Add(this.textboxSalida);
            this.grpSalida.Controls.Add(this.buttonSelectFile);
            this.grpSalida.Controls.Add(this.label1);
            this.grpSalida.Location = new System.Drawing.Point(6, 6);
            this.grpSalida.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.grpSalida.Name = "grpSalida";
            this.grpSalida.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.grpSalida.Size = new System.Drawing.Size(486, 46);
            this.grpSalida.TabIndex = 11;
            this.grpSalida.TabStop = false;
            this.grpSalida.Text = "Salida";
            // 
            // textboxSalida
            // 
            this.textboxSalida.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textboxSalida.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textboxSalida.Location = new System.Drawing.Point(50, 21);
            this.textboxSalida.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.textboxSalida.Name = "textboxSalida";
            this.textboxSalida.ReadOnly = true;
            this.textboxSalida.Size = new System.Drawing.Size(390, 11);
            this.textboxSalida.TabIndex = 13;
            this.textboxSalida.TextChanged += new System.EventHandler(this.textboxSalida_TextChanged_1);
            // 
            // buttonSelectFile
            // 
            this.buttonSelectFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSelectFile.Location = new System.Drawing.Point(462, 20);
            this.buttonSelectFile.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.Size = new System.Drawing.Size(18, 19);
            this.buttonSelectFile.TabIndex = 12;
            this.buttonSelectFile.Text = "...";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.button1_Click);
            // 
            // grpCroma
            // 
            this.grpCroma.Controls.Add(this.nupDiariosCromaHasta);
            this.grpCroma.Controls.Add(this.lblCromaDiaHasta);
            this.grpCroma.Controls.Add(this.nupDiariosCromaDesde);
            this.grpCroma.Controls.Add(this.lblCromaDiaDesde);
            this.grpCroma.Controls.Add(this.cromaDiarioCheck);
            this.grpCroma.Controls.Add(this.nupHorariosCromaHasta);
            this.grpCroma.Controls.Add(this.lblCromaHoraHasta);
            this.grpCroma.Controls.Add(this.nupHorariosCromaDesde);
            this.grpCroma.Controls.Add(this.lblCromaHoraDesde);
            this.grpCroma.Controls.Add(this.cromaHorarioCheck);
            this.grpCroma.Location = new System.Drawing.Point(252, 58);
            this.grpCroma.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.grpCroma.Name = "grpCroma";
            this.grpCroma.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.grpCroma.Size = new System.Drawing.Size(240, 110);
            this.grpCroma.TabIndex = 10;
            this.grpCroma.TabStop = false;
            this.grpCroma.Text = "Cromatografía";
            // 
            // nupDiariosCromaHasta
            // 
            this.nupDiariosCromaHasta.Location = new System.Drawing.Point(168, 84);
            this.nupDiariosCromaHasta.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupDiariosCromaHasta.Name = "nupDiariosCromaHasta";
            this.nupDiariosCromaHasta.Size = new System.Drawing.Size(67, 20);
            this.nupDiariosCromaHasta.TabIndex = 9;
            this.nupDiariosCromaHasta.ValueChanged += new System.EventHandler(this.nupDiarioCromaHasta_ValueChanged);
            // 
            // lblCromaDiaHasta
            // 
            this.lblCromaDiaHasta.AutoSize = true;
            this.lblCromaDiaHasta.Location = new System.Drawing.Point(126, 84);
            this.lblCromaDiaHasta.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCromaDiaHasta.Name = "lblCromaDiaHasta";
            this.lblCromaDiaHasta.Size = new System.Drawing.Size(38, 13);
            this.lblCromaDiaHasta.TabIndex = 8;
            this.lblCromaDiaHasta.Text = "Hasta:";
            this.lblCromaDiaHasta.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nupDiariosCromaDesde
            // 
            this.nupDiariosCromaDesde.Location = new System.Drawing.Point(48, 84);
            this.nupDiariosCromaDesde.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupDiariosCromaDesde.Name = "nupDiariosCromaDesde";
            this.nupDiariosCromaDesde.Size = new System.Drawing.Size(67, 20);
            this.nupDiariosCromaDesde.TabIndex = 7;
            this.nupDiariosCromaDesde.ValueChanged += new System.EventHandler(this.nupDiariosCromaDesde_ValueChanged);
            // 
            // lblCromaDiaDesde
            // 
            this.lblCromaDiaDesde.AutoSize = true;
            this.lblCromaDiaDesde.Location = new System.Drawing.Point(6, 84);
            this.lblCromaDiaDesde.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCromaDiaDesde.Name = "lblCromaDiaDesde";
            this.lblCromaDiaDesde.Size = new System.Drawing.Size(41, 13);
            this.lblCromaDiaDesde.TabIndex = 6;
            this.lblCromaDiaDesde.Text = "Desde:";
            this.lblCromaDiaDesde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cromaDiarioCheck
            // 
            this.cromaDiarioCheck.AutoSize = true;
            this.cromaDiarioCheck.Checked = true;
            this.cromaDiarioCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cromaDiarioCheck.Location = new System.Drawing.Point(8, 65);
            this.cromaDiarioCheck.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cromaDiarioCheck.Name = "cromaDiarioCheck";
            this.cromaDiarioCheck.Size = new System.Drawing.Size(58, 17);
            this.cromaDiarioCheck.TabIndex = 5;
            this.cromaDiarioCheck.Text = "Diarios";
            this.cromaDiarioCheck.UseVisualStyleBackColor = true;
            this.cromaDiarioCheck.CheckedChanged += new System.EventHandler(this.cromaDiarioCheck_CheckedChanged);
            // 
            // nupHorariosCromaHasta
            // 
            this.nupHorariosCromaHasta.Location = new System.Drawing.Point(168, 39);
            this.nupHorariosCromaHasta.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupHorariosCromaHasta.Name = "nupHorariosCromaHasta";
            this.nupHorariosCromaHasta.Size = new System.Drawing.Size(67, 20);
            this.nupHorariosCromaHasta.TabIndex = 4;
            // 
            // lblCromaHoraHasta
            // 
            this.lblCromaHoraHasta.AutoSize = true;
            this.lblCromaHoraHasta.Location = new System.Drawing.Point(126, 39);
            this.lblCromaHoraHasta.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCromaHoraHasta.Name = "lblCromaHoraHasta";
            this.lblCromaHoraHasta.Size = new System.Drawing.Size(38, 13);
            this.lblCromaHoraHasta.TabIndex = 3;
            this.lblCromaHoraHasta.Text = "Hasta:";
            this.lblCromaHoraHasta.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nupHorariosCromaDesde
            // 
            this.nupHorariosCromaDesde.Location = new System.Drawing.Point(48, 39);
            this.nupHorariosCromaDesde.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.nupHorariosCromaDesde.Name = "nupHorariosCromaDesde";
            this.nupHorariosCromaDesde.Size = new System.Drawing.Size(67, 20);
            this.nupHorariosCromaDesde.TabIndex = 2;
            this.nupHorariosCromaDesde.ValueChanged += new System.EventHandler(this.nupHorariosCromaDesde_ValueChanged);
            // 
            // lblCromaHoraDesde
            // 
            this.lblCromaHoraDesde.AutoSize = true;
            this.lblCromaHoraDesde.Location = new System.Drawing.Point(6, 39);
            this.lblCromaHoraDesde.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCromaHoraDesde.Name = "lblCromaHoraDesde";
            this.lblCromaHoraDesde.Size = new System.Drawing.Size(41, 13);
            this.lblCromaHoraDesde.TabIndex = 1;
            this.lblCromaHoraDesde.Text = "Desde:";
            this.lblCromaHoraDesde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cromaHorarioCheck
            // 
            this.cromaHorarioCheck.AutoSize = true;
            this.cromaHorarioCheck.Checked = true;
            this.cromaHorarioCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cromaHorarioCheck.Location = new System.Drawing.Point(8, 20);
            this.cromaHorarioCheck.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cromaHorarioCheck.Name = "cromaHorarioCheck";
            this.cromaHorarioCheck.Size = new System.Drawing.Size(65, 17);
            this.cromaHorarioCheck.TabIndex = 0;
            this.cromaHorarioCheck.Text = "Horarios";
            this.cromaHorarioCheck.UseVisualStyleBackColor = true;
            this.cromaHorarioCheck.CheckedChanged += new System.EventHandler(this.cromaHorarioCheck_CheckedChanged);
            // 
            // UIReporteAuditable
            // 
            this.AcceptButton = this.botonGenerar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.botonCerrar;
            this.ClientSize = new System.Drawing.Size(499, 301);
            this.Controls.Add(this.grpCroma);
            this.Controls.Add(this.grpSalida);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.botonCancelar);
            this.Controls.Add(this.botonCerrar);
            this.Controls.Add(this.botonGenerar);
            this.Controls.Add(this.gprCorrectora);
            this.Controls.Add(this.grpEventoAlarma);
            this.Controls.Add(this.grpHistoricos);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UIReporteAuditable";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reporte auditable...";
            this.Load += new System.EventHandler(this.UIReporteAuditable_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UIReporteAuditable_FormClosed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UIReporteAuditable_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UIReporteAuditable_FormClosing);
            this.grpHistoricos.ResumeLayout(false);
            this.grpHistoricos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupDiariosHasta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupDiariosDesde)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupHorariosHasta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupHorariosDesde)).EndInit();
            this.grpEventoAlarma.ResumeLayout(false);
            this.grpEventoAlarma.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupAlarmasPag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupEventosPag)).EndInit();
            this.gprCorrectora.ResumeLayout(false);
            this.gprCorrectora.PerformLayout();
            this.grpSalida.ResumeLayout(false);
            this.grpSalida.PerformLayout();
            this.grpCroma.ResumeLayout(false);
            this.grpCroma.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupDiariosCromaHasta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupDiariosCromaDesde)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupHorariosCromaHasta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupHorariosCromaDesde)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpHistoricos;
        private System.Windows.Forms.NumericUpDown nupHorariosHasta;
        private System.Windows.Forms.Label lblHorariosHasta;
        private System.Windows.Forms.NumericUpDown nupHorariosDesde;
        private System.Windows.Forms.Label lblHorariosDesde;
        private System.Windows.Forms.CheckBox checkHorarios;
        private System.Windows.Forms.NumericUpDown nupDiariosHasta;
        private System.Windows.Forms.Label lblDiariosHasta;
        private System.Windows.Forms.NumericUpDown nupDiariosDesde;
        private System.Windows.Forms.Label lblDiariosDesde;
        private System.Windows.Forms.CheckBox checkDiarios;
        private System.Windows.Forms.GroupBox grpEventoAlarma;
        private System.Windows.Forms.CheckBox checkAlarmas;
        private System.Windows.Forms.NumericUpDown nupEventosPag;
        private System.Windows.Forms.Label lblEventosPaginas;
        private System.Windows.Forms.CheckBox checkEventos;
        private System.Windows.Forms.NumericUpDown nupAlarmasPag;
        private System.Windows.Forms.Label lblAlarmasPaginas;
        private System.Windows.Forms.GroupBox gprCorrectora;
        private System.Windows.Forms.CheckBox checkCorrectora;
        private System.Windows.Forms.Button botonGenerar;
        private System.Windows.Forms.Button botonCerrar;
        private System.Windows.Forms.Button botonCancelar;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox grpSalida;
        private System.Windows.Forms.Button buttonSelectFile;
        private System.Windows.Forms.TextBox textboxSalida;
        private System.Windows.Forms.GroupBox grpCroma;
        private System.Windows.Forms.NumericUpDown nupDiariosCromaHasta;
        private System.Windows.Forms.Label lblCromaDiaHasta;
        private System.Windows.Forms.NumericUpDown nupDiariosCromaDesde;
        private System.Windows.Forms.Label lblCromaDiaDesde;
        private System.Windows.Forms.CheckBox cromaDiarioCheck;
        private System.Windows.Forms.NumericUpDown nupHorariosCromaHasta;
        private System.Windows.Forms.Label lblCromaHoraHasta;
        private System.Windows.Forms.NumericUpDown nupHorariosCromaDesde;
        private System.Windows.Forms.Label lblCromaHoraDesde;
        private System.Windows.Forms.CheckBox cromaHorarioCheck;
    }
}
