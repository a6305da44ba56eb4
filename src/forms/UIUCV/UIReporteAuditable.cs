/*
 * Drives a dialog that downloads selected data from a Core.UCV_117 device object and writes an
 * auditable report to a chosen text file. Clicking Generar builds a queue of Tarea steps, opens
 * the output stream and starts the queue. Each step issues one read on the correctora, and the
 * correctora's completion callbacks (the end-of-history event and the after-hooks registered on
 * functions 41 and 44) advance the queue on the UI thread. When the queue empties without
 * cancellation, the chosen report sections are marked printable and the report is assembled. The
 * estado field gates the buttons, the group boxes and form closing, and the hooks registered in
 * the constructor are removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Core = Correctoras.src.core;

namespace Correctoras.src.forms.UIUCV
{
    public class UIReporteAuditable : Form
    {
        public delegate void invokeDelegate();

        /// <summary>
        /// Lifecycle of one run: Ninguno until the first Generar, Iniciado while the queue runs,
        /// then Cancelado or Finalizado; syncButtons, syncGrupos and FormClosing all read it.
        /// </summary>
        private enum Estado { Ninguno, Iniciado, Cancelado, Finalizado }
        /// <summary>
        /// Ninguna serves two roles: it is the placeholder head that the first
        /// ejecutarSiguienteTarea call discards, and it is what tareaEnCurso returns for an empty
        /// queue.
        /// </summary>
        private enum Tarea { Ninguna, DescargarHistoricosHorarios,  DescargarHistoricosDiarios, DescargarEventos, DescargarAlarmas }

        private Core.UCV_117 correctora;
        private Estado estado;
        /// <summary>
        /// Queue of pending steps; the head is the step in progress and stays in the list until its
        /// completion callback removes it.
        /// </summary>
        private List<Tarea> tareas;
        /// <summary>
        /// Guards the queue while it is advanced or cancelled; ejecutarSiguienteTarea re-enters it
        /// through terminarTarea, which a C# lock allows on the same thread.
        /// </summary>
        private Object lockTarea;

        /// <summary>
        /// Pages the correctora showed when the form opened, read back on close after a finished
        /// run.
        /// </summary>
        private short paginaInicialEvento, paginaInicialAlarma;
        /// <summary>
        /// Next page index to read; reset to 0 when the queue is built and incremented after each
        /// read call.
        /// </summary>
        private short paginaEvento, paginaAlarma;

        /// <summary>
        /// Report of the current run; null until Generar is pressed.
        /// </summary>
        private Core.Reporte auditable;

        private System.ComponentModel.IContainer components;

        public UIReporteAuditable(Core.UCV_117 c) : base()
        {
            correctora = c;

            InitializeComponent();
            setComponentInitialValues();
            
            estado = Estado.Ninguno;

            tareas = new List<Tarea>();

            lockTarea = new Object();

            // These events fire from the correctora; the wrappers without an underscore marshal
            // them onto the UI thread.
            correctora.OnInicioDescarga += new Core.Correctora.EventoDeHistorico(inicioDescargaHistorico);
            correctora.OnFinDescargaHistorico += new Core.Correctora.EventoDeHistorico(finalDescargaHistorico);
            correctora.OnCancelarDescargaHistorico += new Core.Correctora.EventoDeHistorico(cancelarDescargaHistorico);

            correctora.OnErrorAuditable += new Core.Correctora.ErrorReporteAuditable(errorReporteAuditable);

            // Before-hooks update the status label and after-hooks advance the queue, so each
            // event or alarm page read moves the run forward.
            correctora.agregarAntesDeEjecFuncion(41, new Core.BeforeExecFuncHandler(antesLeerEventos));
            correctora.agregarDespuesDeEjecFuncion(41, new Core.AfterExecFuncHandler(despuesLeerEventos));

            correctora.agregarAntesDeEjecFuncion(44, new Core.BeforeExecFuncHandler(antesLeerAlarmas));
            correctora.agregarDespuesDeEjecFuncion(44, new Core.AfterExecFuncHandler(despuesLeerAlarmas));

            // Captured before this form issues any read, so FormClosing can return the lists to
            // these pages.
            paginaInicialAlarma = (short) c.Alarmas.PaginaActual;
            paginaInicialEvento = (short) c.Eventos.PaginaActual;
            paginaAlarma = 0;
            paginaEvento = 0;

            auditable = null;
        }
        public Core.UCV_117 Correctora
        {
            get
            {
                return correctora;
            }
        }
        /// <summary>
        /// True only while a run is in progress; FormClosing uses it to refuse closing.
        /// </summary>
        public bool Ejecutando
        {
            get
            {
                return estado == Estado.Iniciado;
            }
        }
        /// <summary>
        /// Returns the queue head, which is the step being executed, or Ninguna when the queue is
        /// empty.
        /// </summary>
        private Tarea tareaEnCurso()
        {
            Tarea t = Tarea.Ninguna;
            if (tareas.Count != 0)
            {
                t = tareas[0];
            }
            return t;
        }
        /// <summary>
        /// Sets Iniciado before syncing, so the groups and Generar are disabled while the first
        /// step is issued.
        /// </summary>
        private void ejecutarTareas()
        {
            estado = Estado.Iniciado;
            syncAllComponent();
            ejecutarSiguienteTarea();
        }
        /// <summary>
        /// Removes the finished head, then issues the read for the new head, which stays queued
        /// until its own callback calls back here. Example with Horarios and 2 event pages: the
        /// queue is [Ninguna, Horarios, Eventos, Eventos]. The first call drops Ninguna and starts
        /// Horarios. Each completion drops one entry and starts the next. The call after the last
        /// event page finds the queue empty and generates the report.
        /// </summary>
        private void ejecutarSiguienteTarea()
        {
            lock (lockTarea)
            {
                Tarea siguiente = tareaEnCurso();
                terminarTarea(siguiente);
                siguiente = tareaEnCurso();
                ejecutarTarea(siguiente);
                // If only Configuración actual is checked, the queue is just [Ninguna], so the
                // first call empties it and reports at once. The Cancelado check keeps a callback
                // that arrives after cancellation from producing the report.
                if (tareas.Count == 0 && estado != Estado.Cancelado)
                {
                    estado = Estado.Finalizado;
                    generarReporte();
                }
            }
        }
        /// <summary>
        /// Only history downloads are stopped on the device side; a page read already issued still
        /// completes, and its callback then meets an empty queue in the Cancelado state.
        /// </summary>
        private void cancelarTareas()
        {
            lock (lockTarea)
            {
                Tarea actual = tareaEnCurso();
                cancelarTarea(actual);
            }
            estado = Estado.Cancelado;
            tareas.Clear();
        }
        /// <summary>
        /// Issues one read for the step; Ninguna does nothing. Event and alarm pages are read in
        /// order from 0, e.g. 3 event steps read pages 0, 1 and 2.
        /// </summary>
        private void ejecutarTarea(Tarea tarea)
        {
            switch (tarea)
            {
                case Tarea.DescargarHistoricosHorarios:
                    // The bounds are the spinner values when the step starts; the groups are
                    // disabled during the run, so they match what the user saw at Generar.
                    correctora.leerRegistrosHistoricosHorarios((short)nupHorariosDesde.Value, (short)nupHorariosHasta.Value);
                    break;
                case Tarea.DescargarHistoricosDiarios:
                    correctora.leerRegistrosHistoricosDiarios((short)nupDiariosDesde.Value, (short)nupDiariosHasta.Value);
                    break;
                case Tarea.DescargarEventos:
                    correctora.leerEventos(paginaEvento);
                    paginaEvento++;
                    break;
                case Tarea.DescargarAlarmas:
                    correctora.leerAlarmas(paginaAlarma);
                    paginaAlarma++;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Drops the queue head whatever the argument is; an empty queue is left as is.
        /// </summary>
        private void terminarTarea(Tarea tarea)
        {
            lock (lockTarea)
            {
                if (tareas.Count != 0)
                {
                    tareas.RemoveAt(0);
                }
            }
        }
        /// <summary>
        /// Only the two history steps have a device-side cancel; other steps are left to finish.
        /// </summary>
        private void cancelarTarea(Tarea tarea)
        {
            switch (tarea)
            {
                case Tarea.DescargarHistoricosHorarios:
                case Tarea.DescargarHistoricosDiarios:
                    correctora.cancelarDescargaHistorico();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Appends in a fixed order: the placeholder, hourly, daily, then one entry per requested
        /// event page and one per alarm page. The placeholder is required because
        /// ejecutarSiguienteTarea removes the head before starting anything.
        /// </summary>
        private void generarListaTareas()
        {
            tareas.Add(Tarea.Ninguna);
            // Modo horarios?
            if (checkHorarios.Checked)
            {
                tareas.Add(Tarea.DescargarHistoricosHorarios);
            }
            // Modo diarios?
            if (checkDiarios.Checked)
            {
                tareas.Add(Tarea.DescargarHistoricosDiarios);
            }
            if (checkEventos.Checked)
            {
                paginaEvento = 0;
                // Adds one step per requested page, e.g. 4 adds four event steps and 0 adds none.
                for (int i = 0; i < nupEventosPag.Value; i++)
                {
                    tareas.Add(Tarea.DescargarEventos);
                }
            }
            if (checkAlarmas.Checked)
            {
                paginaAlarma = 0;
                for (int i = 0; i < nupAlarmasPag.Value; i++)
                {
                    tareas.Add(Tarea.DescargarAlarmas);
                }
            }
        }
        /// <summary>
        /// Marks each checked section printable, then hands the report to the correctora to be
        /// assembled.
        /// </summary>
        private void generarReporte()
        {
            if (checkCorrectora.Checked)
            {
                auditable.imprimible("configuracion", true);
            }
            if (checkAlarmas.Checked)
            {
                auditable.imprimible("alarmas", true);
            }
            if (checkEventos.Checked)
            {
                auditable.imprimible("eventos", true);
            }
            if (checkDiarios.Checked)
            {
                auditable.imprimible("historicos_diarios", true);
            }
            if (checkHorarios.Checked)
            {
                auditable.imprimible("historicos_horarios", true);
            }
            
            correctora.confeccionarAuditable(auditable);
        }
        private void comienzoReporteAuditable(Core.Reporte r)
        {
            lblStatus.Text = "Generando reporte...";
        }
        /// <summary>
        /// Attached to the report's OnFinal; re-syncing re-enables Generar and Cerrar now that
        /// estado is Finalizado.
        /// </summary>
        private void finReporteAuditable(Core.Reporte r)
        {
            lblStatus.Text = "Reporte generado.";
            MessageBox.Show("Reporte Generado", correctora.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Information);
            syncAllComponent();
        }
        // Callbacks
        // Descarga de Historicos
        private void inicioDescargaHistorico()
        {
            // Invoke blocks the correctora's calling thread until the UI update has run.
            Invoke(new invokeDelegate(_inicioDescargaHistorico));
        }
        private void _inicioDescargaHistorico()
        {
            Tarea t = tareaEnCurso();
            switch (t)
            {
                case Tarea.DescargarHistoricosHorarios:
                    lblStatus.Text = "Descargando historicos horarios...";
                    break;
                case Tarea.DescargarHistoricosDiarios:
                    lblStatus.Text = "Descargando historicos diarios...";
                    break;
                default:
                    break;
            }
        }
        private void finalDescargaHistorico()
        {
            Invoke(new invokeDelegate(_finalDescargaHistorico));
        }
        /// <summary>
        /// The label is chosen from the queue head, so it must be set before ejecutarSiguienteTarea
        /// removes that head.
        /// </summary>
        private void _finalDescargaHistorico()
        {
            Tarea t = tareaEnCurso();
            switch (t)
            {
                case Tarea.DescargarHistoricosHorarios:
                    lblStatus.Text = "Historicos horarios descargados.";
                    break;
                case Tarea.DescargarHistoricosDiarios:
                    lblStatus.Text = "Historicos diarios descargados.";
                    break;
                default:
                    break;
            }
            ejecutarSiguienteTarea();
        }
        private void cancelarDescargaHistorico()
        {
            Invoke(new invokeDelegate(_cancelarDescargaHistorico));
        }
        /// <summary>
        /// Clears the queue so a later callback finds nothing left to run.
        /// </summary>
        private void _cancelarDescargaHistorico()
        {
            switch (tareaEnCurso())
            {
                case Tarea.DescargarHistoricosHorarios:
                    lblStatus.Text = "Descarga de historicos horarios cancelados.";
                    break;
                case Tarea.DescargarHistoricosDiarios:
                    lblStatus.Text = "Descarga de historicos diarios cancelados.";
                    break;
                default:
                    break;
            }
            tareas.Clear();
        }
        // Errores
        private void errorReporteAuditable(Core.Correctora c)
        {
            Invoke(new invokeDelegate(_errorReporteAuditable));
        }
        /// <summary>
        /// Shows a stop dialog saying the target file is in use by another application; estado and
        /// the queue are not changed here.
        /// </summary>
        private void _errorReporteAuditable()
        {
            string mensaje = "";
            mensaje += "El archivo esta siendo editado por otra apllicación.\n";
            mensaje += "Cierre la aplicación que esta editando el archivo o ";
            mensaje += "modifique el archivo destino.";
            MessageBox.Show(mensaje, correctora.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
        // Inicializacion de componentes
        private void setComponentInitialValues()
        {
            setupHistoricosInitialValues();
            setupEventosAlarmasInitialValues();
        }
        /// <summary>
        /// Both spinners default to the full page counts the correctora reports. Maximum is set
        /// first because assigning a Value above the current Maximum throws.
        /// </summary>
        private void setupEventosAlarmasInitialValues()
        {
            nupEventosPag.Maximum = correctora.Eventos.PaginasTotales;
            nupEventosPag.Value = nupEventosPag.Maximum;

            nupAlarmasPag.Maximum = correctora.Alarmas.PaginasTotales;
            nupAlarmasPag.Value = nupAlarmasPag.Maximum;
        }
        /// <summary>
        /// Desde stops one below Hasta's maximum, so a range with desde &lt; hasta always exists.
        /// For example, with 24 records desde runs 0..22 and hasta runs 0..23, starting at 23.
        /// </summary>
        private void setupHistoricosInitialValues()
        {
            nupHorariosDesde.Value = 0;
            nupHorariosDesde.Maximum = Core.UCV_117.CantidadRegHistHorarios - 2;
            nupHorariosHasta.Maximum = Core.UCV_117.CantidadRegHistHorarios - 1;
            nupHorariosHasta.Value = nupHorariosHasta.Maximum;

            nupDiariosDesde.Value = 0;
            nupDiariosDesde.Maximum = Core.UCV_117.CantidadRegHistDiarios - 2;
            nupDiariosHasta.Maximum = Core.UCV_117.CantidadRegHistDiarios - 1;
            nupDiariosHasta.Value = nupDiariosHasta.Maximum;
        }
        // Reglas de sincronización
        private void syncAllComponent()
        {
            syncHistoricos();
            syncEventosAlarmas();
            syncButtons();
            syncGrupos();
        }
        /// <summary>
        /// True when at least one checked section has usable input. For example, Horarios checked
        /// with desde 5 and hasta 5 contributes false, but the result is still true if
        /// Configuración actual is checked.
        /// </summary>
        private bool sonValidaLasEntradas()
        {
            bool ret = false;
            ret |= (checkHorarios.Checked) ? (nupHorariosDesde.Value < nupHorariosHasta.Value) : false;
            ret |= (checkDiarios.Checked) ? (nupDiariosDesde.Value < nupDiariosHasta.Value) : false;
            ret |= checkEventos.Checked && (nupEventosPag.Value != 0);
            ret |= checkAlarmas.Checked && (nupAlarmasPag.Value != 0);
            ret |= checkCorrectora.Checked;
            return ret;
        }
        /// <summary>
        /// Adds 1 to PaginaEventos for display, so page index 0 shows as page 1.
        /// </summary>
        private void antesLeerEventos(byte f, Correctoras.src.core.Correctora c)
        {
            lblStatus.Text = "Descargando página " + (correctora.PaginaEventos + 1) + " de eventos...";
        }
        /// <summary>
        /// BeginInvoke lets the correctora's thread return without waiting for the next step to be
        /// issued on the UI thread.
        /// </summary>
        private void despuesLeerEventos(byte f, byte[] respuesta, Correctoras.src.core.Correctora c)
        {
            BeginInvoke(new invokeDelegate(_despuesLeerEventos));
        }
        private void _despuesLeerEventos()
        {
            lblStatus.Text = "Página de eventos " + (correctora.PaginaEventos + 1) + " descargada.";
            ejecutarSiguienteTarea();
        }
        private void antesLeerAlarmas(byte f, Correctoras.src.core.Correctora c)
        {
            lblStatus.Text = "Descargando página " + (correctora.PaginaAlarmas + 1) + " de alarmas...";
        }
        private void despuesLeerAlarmas(byte f, byte[] respuesta, Correctoras.src.core.Correctora c)
        {
            BeginInvoke(new invokeDelegate(_despuesLeerAlarmas));
        }
        private void _despuesLeerAlarmas()
        {
            lblStatus.Text = "Página de alrmas " + (correctora.PaginaAlarmas + 1) + " descargada.";
            ejecutarSiguienteTarea();
        }
        private void syncGrupos()
        {
            grpSalida.Enabled = !(estado == Estado.Iniciado);
            grpHistoricos.Enabled = !(estado == Estado.Iniciado);
            grpEventoAlarma.Enabled = !(estado == Estado.Iniciado);
            gprCorrectora.Enabled = !(estado == Estado.Iniciado);
        }
        /// <summary>
        /// Cancelar is enabled only when Generar is disabled and a run has begun, and Cerrar is its
        /// opposite. While Iniciado, Generar is off, Cancelar on and Cerrar off. Before any run,
        /// Cancelar is off and Cerrar on.
        /// </summary>
        private void syncButtons()
        {
            botonGenerar.Enabled =   sonValidaLasEntradas()
                                && (estado != Estado.Iniciado)
                                && !textboxSalida.Text.Equals("");
            botonCancelar.Enabled = !botonGenerar.Enabled
                                && (estado != Estado.Ninguno);
            botonCerrar.Enabled = !botonCancelar.Enabled;
        }
        private void syncEventosAlarmas()
        {
            lblEventosPaginas.Enabled = checkEventos.Checked;
            nupEventosPag.Enabled = checkEventos.Checked;

            lblAlarmasPaginas.Enabled = checkAlarmas.Checked;
            nupAlarmasPag.Enabled = checkAlarmas.Checked;
        }
        private void syncHistoricos()
        {
            lblHorariosDesde.Enabled = checkHorarios.Checked;
            nupHorariosDesde.Enabled = checkHorarios.Checked;
            lblHorariosHasta.Enabled = checkHorarios.Checked;
            nupHorariosHasta.Enabled = checkHorarios.Checked;

            lblDiariosDesde.Enabled = checkDiarios.Checked;
            nupDiariosDesde.Enabled = checkDiarios.Checked;
            lblDiariosHasta.Enabled = checkDiarios.Checked;
            nupDiariosHasta.Enabled = checkDiarios.Checked;
        }
        // Callbacks de eventos
        private void UIReporteAuditable_Load(object sender, EventArgs e)
        {
            syncAllComponent();
        }
        private void checkHorarios_CheckedChanged(object sender, EventArgs e)
        {
            syncAllComponent();
        }

        private void checkDiarios_CheckedChanged(object sender, EventArgs e)
        {
            syncAllComponent();
        }
        private void checkEventos_CheckedChanged(object sender, EventArgs e)
        {
            syncAllComponent();
        }
        private void checkAlarmas_CheckedChanged(object sender, EventArgs e)
        {
            syncAllComponent();
        }
        private void nupHorariosHasta_VisibleChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Keeps hasta at least desde + 1; e.g. with desde 5, lowering hasta to 3 sets it back to
        /// 6. The reassignment fires this handler again, but the condition is then false.
        /// </summary>
        private void nupHorariosHasta_ValueChanged(object sender, EventArgs e)
        {
            if ((nupHorariosHasta.Value - 1) < nupHorariosDesde.Value)
            {
                nupHorariosHasta.Value = nupHorariosDesde.Value + 1;
            }
        }

        /// <summary>
        /// Raising desde to 10 while hasta is 8 pushes hasta to 11. The daily range has no such
        /// handlers and relies on sonValidaLasEntradas.
        /// </summary>
        private void nupHorariosDesde_ValueChanged(object sender, EventArgs e)
        {
            if ((nupHorariosDesde.Value + 1) > nupHorariosHasta.Value)
            {
                nupHorariosHasta.Value = nupHorariosDesde.Value + 1;
            }
        }

        private void checkCorrectora_CheckedChanged(object sender, EventArgs e)
        {
            syncAllComponent();
        }

        /// <summary>
        /// The queue and report must exist before ejecutarTareas, because the first step reaches
        /// generarReporte at once when only Configuración actual is checked.
        /// </summary>
        private void botonGenerar_Click(object sender, EventArgs e)
        {
            generarListaTareas();
            auditable = correctora.reporteAuditable();
            try
            {
                // Overwrites the file (append false) with the system default encoding and a buffer
                // size of 256; an exception while opening is swallowed and the run continues.
                auditable.Salida = new System.IO.StreamWriter(textboxSalida.Text, false, System.Text.Encoding.Default, 256);
            }
            catch
            { }
            auditable.OnComienzo += new Core.ReporteComienzo(comienzoReporteAuditable);
            auditable.OnFinal += new Core.ReporteFin(finReporteAuditable);
            ejecutarTareas();
            syncAllComponent();
        }


        /// <summary>
        /// Outside Iniciado, the only state that passes the check below is Finalizado. The alarm
        /// and event lists are then re-read at the pages captured in the constructor, or at page 0
        /// when no page was set.
        /// </summary>
        private void UIReporteAuditable_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Si estoy descargando cancelo el cerrar el formulario
            e.Cancel = Ejecutando;
            // Si termine pero cerron el formulario...
            if (!e.Cancel && estado != Estado.Ninguno && estado != Estado.Cancelado)
            {
                // ...entonces restauro la página inicial...
                if (paginaInicialAlarma == Correctoras.src.core.VariableLista.NingunaPagina)
                {
                    correctora.leerAlarmas(0);
                }
                else
                {
                    correctora.leerAlarmas(paginaInicialAlarma);
                }
                if (paginaInicialEvento == Correctoras.src.core.VariableLista.NingunaPagina)
                {
                    correctora.leerEventos(0);
                }
                else
                {
                    correctora.leerEventos(paginaInicialEvento);
                }
            }
        }

        /// <summary>
        /// Closes the output stream before cancelling so the file is released; nulling Salida keeps
        /// a later click from closing it again.
        /// </summary>
        private void botonCancelar_Click(object sender, EventArgs e)
        {
            if (auditable != null && auditable.Salida != null)
            {
                auditable.Salida.Close();
                auditable.Salida = null;
            }
            cancelarTareas();
            syncAllComponent();
        }

        /// <summary>
        /// Disposing here also removes the correctora subscriptions made in the constructor.
        /// </summary>
        private void UIReporteAuditable_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// The path box is read-only, so this dialog is the only way to set the output file; the
        /// box's TextChanged then re-syncs the buttons.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Archivos de texto (*.txt)|*.txt|Todos los archivos (*.*)|*.*";
            if (sfd.ShowDialog(this) == DialogResult.OK)
            {
                textboxSalida.Text = sfd.FileName;
            }
        }
        private void textboxSalida_TextChanged(object sender, EventArgs e)
        {
            syncButtons();
        }

        private void UIReporteAuditable_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void textboxSalida_TextChanged_1(object sender, EventArgs e)
        {
            syncButtons();
        }
        /// <summary>
        /// Removing with new delegate instances works because delegates compare equal when their
        /// target and method match. Without this, the correctora would keep references to this
        /// form's handlers after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            correctora.OnInicioDescarga -= new Core.Correctora.EventoDeHistorico(inicioDescargaHistorico);
            correctora.OnFinDescargaHistorico -= new Core.Correctora.EventoDeHistorico(finalDescargaHistorico);
            correctora.OnCancelarDescargaHistorico -= new Core.Correctora.EventoDeHistorico(cancelarDescargaHistorico);

            correctora.OnErrorAuditable -= new Core.Correctora.ErrorReporteAuditable(errorReporteAuditable);

            correctora.quitarAntesDeEjecFuncion(41, new Core.BeforeExecFuncHandler(antesLeerEventos));
            correctora.quitarDespuesDeEjecFuncion(41, new Core.AfterExecFuncHandler(despuesLeerEventos));
            correctora.quitarAntesDeEjecFuncion(44, new Core.BeforeExecFuncHandler(antesLeerAlarmas));
            correctora.quitarDespuesDeEjecFuncion(44, new Core.AfterExecFuncHandler(despuesLeerAlarmas));
            
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out the dialog: all section checkboxes start checked, Generar is the AcceptButton,
        /// and Cerrar is the CancelButton and carries DialogResult.Cancel.
        /// </summary>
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
            this.gprCorrectora.Location = new System.Drawing.Point(6, 247);
            this.gprCorrectora.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gprCorrectora.Name = "gprCorrectora";
            this.gprCorrectora.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gprCorrectora.Size = new System.Drawing.Size(240, 46);
            this.gprCorrectora.TabIndex = 2;
            this.gprCorrectora.TabStop = false;
            this.gprCorrectora.Text = "Correctora";
            // 
            // checkCorrectora
            // 
            this.checkCorrectora.AutoSize = true;
            this.checkCorrectora.Checked = true;
            this.checkCorrectora.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkCorrectora.Location = new System.Drawing.Point(6, 20);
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
            this.botonGenerar.Location = new System.Drawing.Point(5, 318);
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
            this.botonCerrar.Location = new System.Drawing.Point(186, 318);
            this.botonCerrar.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.botonCerrar.Name = "botonCerrar";
            this.botonCerrar.Size = new System.Drawing.Size(59, 26);
            this.botonCerrar.TabIndex = 4;
            this.botonCerrar.Text = "Cerrar";
            this.botonCerrar.UseVisualStyleBackColor = true;
            // 
            // botonCancelar
            // 
            this.botonCancelar.Location = new System.Drawing.Point(72, 318);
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
            this.lblStatus.Location = new System.Drawing.Point(6, 299);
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
            this.grpSalida.Size = new System.Drawing.Size(240, 46);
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
            this.textboxSalida.Size = new System.Drawing.Size(160, 11);
            this.textboxSalida.TabIndex = 13;
            this.textboxSalida.TextChanged += new System.EventHandler(this.textboxSalida_TextChanged_1);
            // 
            // buttonSelectFile
            // 
            this.buttonSelectFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSelectFile.Location = new System.Drawing.Point(216, 20);
            this.buttonSelectFile.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.Size = new System.Drawing.Size(18, 19);
            this.buttonSelectFile.TabIndex = 12;
            this.buttonSelectFile.Text = "...";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.button1_Click);
            // 
            // UIReporteAuditable
            // 
            this.AcceptButton = this.botonGenerar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.botonCerrar;
            this.ClientSize = new System.Drawing.Size(254, 352);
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
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// These controls are the run's settings; the code above reads the checkboxes and spinners
        /// when building and running the queue.
        /// </summary>
        private GroupBox grpHistoricos;
        private NumericUpDown nupHorariosHasta;
        private Label lblHorariosHasta;
        private NumericUpDown nupHorariosDesde;
        private Label lblHorariosDesde;
        private CheckBox checkHorarios;
        private NumericUpDown nupDiariosHasta;
        private Label lblDiariosHasta;
        private NumericUpDown nupDiariosDesde;
        private Label lblDiariosDesde;
        private CheckBox checkDiarios;
        private GroupBox grpEventoAlarma;
        private CheckBox checkAlarmas;
        private NumericUpDown nupEventosPag;
        private Label lblEventosPaginas;
        private CheckBox checkEventos;
        private NumericUpDown nupAlarmasPag;
        private Label lblAlarmasPaginas;
        private GroupBox gprCorrectora;
        private CheckBox checkCorrectora;
        private Button botonGenerar;
        private Button botonCerrar;
        private Button botonCancelar;
        private Label lblStatus;
        private Label label1;
        private GroupBox grpSalida;
        private Button buttonSelectFile;
        private TextBox textboxSalida;
    }
}
