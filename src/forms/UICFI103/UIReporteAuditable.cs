/*
 * Downloads the data picked in the dialog from an auditable corrector, then has it write an
 * auditable report to a chosen text file. Generar builds a queue of download tasks from the
 * checked options, and the head of that queue is the task in progress. ejecutarTarea starts each
 * download. Its completion callback from correctora calls ejecutarSiguienteTarea, which drops the
 * head and starts the next task; that callback is either the end of a historical download or the
 * after-hook of function 41 or 44. When the queue empties without a cancel, the checked sections
 * are marked printable and the report is handed to correctora. syncAllComponent recomputes every
 * control's enable state from estado and the checkboxes, and Dispose unhooks each subscription the
 * constructor adds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;

namespace Correctoras.src.forms.UICFI103
{
    internal partial class UIReporteAuditable : Form
    {
        #region Tipos

        /// <summary>
        /// Kinds of queued work. Ninguna is pushed first as a placeholder, so the first
        /// ejecutarSiguienteTarea call has something to remove before starting real work; it is
        /// also what tareaEnCurso returns for an empty queue.
        /// </summary>
        enum Tarea
        {
            Ninguna,
            DescargarHistoricosHorarios,
            DescargarHistoricosDiarios,
            DescargarEventos,
            DescargarAlarmas,
            DescargarCromaHorarios,
            DescargarCromaDiarios = 7
        };

        /// <summary>
        /// Lifecycle of a run: Ninguno until the first Generar, Iniciado while tasks run, then
        /// Finalizado when the queue drains or Cancelado after Cancelar. Both end states persist
        /// until the next Generar.
        /// </summary>
        enum Estado
        {
            Ninguno,
            Iniciado,
            Cancelado,
            Finalizado
        };

        #endregion
        #region Propiedades de instancia

        /// <summary>
        /// The corrector whose events and function hooks the constructor subscribes to and Dispose
        /// releases.
        /// </summary>
        ICorrectoraAuditable correctora;
        Estado estado;

        /// <summary>
        /// Pending tasks in order; index 0 is the one whose completion is being awaited. The queue
        /// methods guard it with lockTarea.
        /// </summary>
        List<Tarea> tareas;
        Object lockTarea;


        /// <summary>
        /// Event and alarm pages that were current on the correctora when the form opened;
        /// FormClosing reads them back after a finished run.
        /// </summary>
        short paginaInicialEvento;
        short paginaInicialAlarma;
        /// <summary>
        /// Next page number to request. It is reset to 0 when the list is built and incremented
        /// after each read request, so N queued pages request pages 0 to N-1.
        /// </summary>
        short paginaEvento;
        short paginaAlarma;

        /// <summary>
        /// Report obtained from correctora when Generar is pressed; null until then.
        /// </summary>
        Reporte auditable;
        #endregion
        #region Constructor y propiedades publicas
        /// <summary>
        /// Builds the controls and sets their ranges before hooking the correctora. It then hooks
        /// function codes 41 and 44, whose handlers are the event and alarm page reads, so the form
        /// sees each page read start and finish.
        /// </summary>
        public UIReporteAuditable(ICorrectoraAuditable c)
        {
            correctora = c;
            InitializeComponent();

            setComponentInitialValues();

            estado = Estado.Ninguno;
            tareas = new List<Tarea>();
            lockTarea = new Object();

            correctora.OnInicioDescarga += inicioDescargaHistorico;


            correctora.OnFinDescargaHistorico += finalDescargaHistorico;

            correctora.OnCancelarDescargaHistorico += cancelarDescargaHistorico;

            correctora.OnErrorAuditable += errorReporteAuditable;

            correctora.agregarAntesDeEjecFuncion(41, antesLeerEventos);
            correctora.agregarDespuesDeEjecFuncion(41, despuesLeerEventos);

            correctora.agregarAntesDeEjecFuncion(44, antesLeerAlarmas);
            correctora.agregarDespuesDeEjecFuncion(44, despuesLeerAlarmas);

            // Captured before any download moves the current pages, so they can be restored on
            // close.
            paginaInicialAlarma = (short)c.Alarmas.PaginaActual;
            paginaInicialEvento = (short)c.Eventos.PaginaActual;

            paginaAlarma = 0;
            paginaEvento = 0;

            auditable = null;

            // sólo el CFI-103 guarda históricos de cromatografía
            grpCroma.Visible = cromaDiarioCheck.Checked = cromaHorarioCheck.Checked = c is CFI_103;
        }
        
        public ICorrectoraAuditable Correctora
        {
            get 
            {
                return correctora;
            }
        }

        /// <summary>
        /// True only while a run is in progress; FormClosing uses it to refuse closing mid-run.
        /// </summary>
        public bool Ejecutando
        {
            get
            {
                return (estado == Estado.Iniciado);
            }
        }

        #endregion

        #region Manejo de tareas
        /// <summary>
        /// Returns the head of the queue, or Ninguna when it is empty, so callers can switch on it
        /// without checking Count.
        /// </summary>
        private Tarea tareaEnCurso()
        {
            Tarea resultado = Tarea.Ninguna;

            if (tareas.Count != 0)
            {
                resultado = tareas[0];
            }

            return resultado;
        }

        /// <summary>
        /// Sets Iniciado before syncing, so the option groups and Generar are disabled for the
        /// whole run, then starts the first task.
        /// </summary>
        private void ejecutarTareas()
        {
            estado = Estado.Iniciado;
            syncAllComponent();
            ejecutarSiguienteTarea();
        }

        /// <summary>
        /// Drops the finished head (the Ninguna placeholder on the first call), starts the new
        /// head, and generates the report once nothing remains. Example: [Ninguna,
        /// DescargarHistoricosHorarios, DescargarEventos] starts the hourly download; its end event
        /// starts event page 0; that page's after-hook then finds the queue empty, sets Finalizado
        /// and calls generarReporte. C# locks are reentrant, so terminarTarea can take lockTarea
        /// again on the same thread.
        /// </summary>
        private void ejecutarSiguienteTarea()
        {
            lock (lockTarea)
            {
                Tarea t = tareaEnCurso();
                terminarTarea(t);

                t = tareaEnCurso();
                ejecutarTarea(t);

                // If a completion arrives after a cancel, the queue is empty and estado is
                // Cancelado, so no report is produced.
                if (tareas.Count == 0 && estado != Estado.Cancelado)
                {
                    estado = Estado.Finalizado;
                    generarReporte();
                }
            }
        }

        /// <summary>
        /// Only the running task is cancelled on the device. Queued tasks are discarded by clearing
        /// the list, and Cancelado keeps ejecutarSiguienteTarea from generating a report.
        /// </summary>
        private void cancelarTareas()
        {
            lock (lockTarea)
            {
                Tarea t = tareaEnCurso();
                cancelarTarea(t);
            }

            estado = Estado.Cancelado;
            tareas.Clear();
        }

        /// <summary>
        /// Issues one request and returns; completion comes back through the correctora callbacks.
        /// Ninguna matches no case, which is how an empty queue ends the chain.
        /// </summary>
        private void ejecutarTarea(Tarea tarea)
        {
            switch (tarea)
            {
                case Tarea.DescargarHistoricosHorarios:
                    correctora.leerRegistrosHistoricosHorarios((short)nupHorariosDesde.Value, (short)nupHorariosHasta.Value);
                    break;
                case Tarea.DescargarHistoricosDiarios:
                    correctora.leerRegistrosHistoricosDiarios((short)nupDiariosDesde.Value, (short)nupDiariosHasta.Value);
                    break;
                // The cast holds because the croma checks start ticked only for a CFI_103, and
                // their group is hidden otherwise, so these tasks are never queued for other
                // correctors.
                case Tarea.DescargarCromaHorarios:
                    ((CFI_103)correctora).leerRegistrosCromaHorarios((short) nupHorariosCromaDesde.Value, (short) nupHorariosCromaHasta.Value);
                    break;
                case Tarea.DescargarCromaDiarios:
                    ((CFI_103)correctora).leerRegistrosCromaDiarios((short) nupDiariosCromaDesde.Value, (short) nupDiariosCromaHasta.Value);
                    break;
                // Event pages are read one per task, numbered by paginaEvento, which advances
                // after each request.
                case Tarea.DescargarEventos:
                    correctora.leerEventos(paginaEvento);
                    paginaEvento++;
                    break;
                case Tarea.DescargarAlarmas:
                    correctora.leerAlarmas(paginaAlarma);
                    paginaAlarma++;
                    break;
            }
        }

        /// <summary>
        /// Removes the head whatever tarea is; on an empty queue it does nothing.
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
        /// Only the two non-croma historical kinds call cancelarDescargaHistorico. Every other
        /// kind, croma included, is simply dropped from the queue by the caller.
        /// </summary>
        private void cancelarTarea(Tarea tarea)
        {
            switch (tarea)
            {
                case Tarea.DescargarHistoricosHorarios:
                case Tarea.DescargarHistoricosDiarios:
                    {
                        correctora.cancelarDescargaHistorico();
                    }
                    break;
                default:
                    {
                    }
                    break;
            }
        }
        #endregion

        

        #region Generacion de Reporte
        /// <summary>
        /// Builds the task list in download order: placeholder, hourly and daily historicals, croma
        /// hourly and daily, then one task per event page and one per alarm page. Example: Horarios
        /// checked with 3 event pages gives [Ninguna, DescargarHistoricosHorarios,
        /// DescargarEventos, DescargarEventos, DescargarEventos]. Configuración actual adds no
        /// task.
        /// </summary>
        private void generarListaTareas()
        {
            tareas.Add(Tarea.Ninguna);

            if (checkHorarios.Checked)
                tareas.Add(Tarea.DescargarHistoricosHorarios);

            if (checkDiarios.Checked)
                tareas.Add(Tarea.DescargarHistoricosDiarios);

            if(cromaHorarioCheck.Checked)
                tareas.Add(Tarea.DescargarCromaHorarios);
            
            if (cromaDiarioCheck.Checked)
                tareas.Add(Tarea.DescargarCromaDiarios);

            if (checkEventos.Checked)
            {
                paginaEvento = 0;

                // The count comes from nupEventosPag, whose maximum is
                // correctora.Eventos.PaginasTotales; a value of zero adds nothing.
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
        /// Marks each checked section printable by its key, then passes the report to correctora.
        /// It runs inside the queue lock of the ejecutarSiguienteTarea call that drained the queue.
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

            if (cromaDiarioCheck.Checked)
            {
                auditable.imprimible("historicos_croma_diarios", true);
            }

            if (cromaHorarioCheck.Checked)
            {
                auditable.imprimible("historicos_croma_horarios", true);
            }
            correctora.confeccionarAuditable(auditable);
        }

        #region Manejadores de eventos del reporte
        /// <summary>
        /// Attached to auditable.OnComienzo in botonGenerar_Click.
        /// </summary>
        private void comienzoReporteAuditable(Reporte r)
        {
            lblStatus.Text = "Generando reporte...";
        }

        /// <summary>
        /// Attached to auditable.OnFinal. estado is already Finalizado here, so the resync
        /// re-enables the option groups, and Generar too while the inputs are still valid.
        /// </summary>
        private void finReporteAuditable(Reporte r)
        {
            lblStatus.Text = "Reporte generado.";
            MessageBox.Show("Reporte Generado", correctora.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Information);
            syncAllComponent();
        }

        #endregion

        #endregion
        #region Manejadores de eventos de la correctora

        /// <summary>
        /// Raised by correctora when a historical download begins. Invoke runs the handler on the
        /// thread that owns the form's handle and waits for it to finish.
        /// </summary>
        private void inicioDescargaHistorico()
        {
            this.Invoke(new invokeDelegate(_inicioDescargaHistorico));
        }

        /// <summary>
        /// Parameterless delegate used to marshal these handlers through Invoke and BeginInvoke.
        /// </summary>
        public delegate void invokeDelegate();
        void _inicioDescargaHistorico()
        {
            // Picks the label from the queue head, which is the task that just started; Ninguna
            // and the page tasks leave the text unchanged.
            switch (tareaEnCurso())
            {
                case Tarea.DescargarHistoricosHorarios:
                    {
                        lblStatus.Text = "Descargando historicos horarios...";
                    }
                    break;
                case Tarea.DescargarHistoricosDiarios:
                    {
                        lblStatus.Text = "Descargando historicos diarios...";
                    }
                    break;
                case Tarea.DescargarCromaHorarios:
                    {
                        lblStatus.Text = "Descargando historicos de cromatografía horarios...";
                    }
                    break;
                case Tarea.DescargarCromaDiarios:
                    {
                        lblStatus.Text = "Descargando historicos de cromatografía diarios...";
                    }
                    break;
            }
        }


        /// <summary>
        /// End of a historical download; this is the signal that advances the queue for historical
        /// tasks.
        /// </summary>
        private void finalDescargaHistorico()
        {
            this.Invoke(new invokeDelegate(_finalDescargaHistorico));
        }
        void _finalDescargaHistorico()
        {
            // Croma tasks get no label here, but the queue still advances below.
            switch (tareaEnCurso())
            {
                case Tarea.DescargarHistoricosHorarios:
                    {
                        lblStatus.Text = "Historicos horarios descargados.";
                    }
                    break;
                case Tarea.DescargarHistoricosDiarios:
                    {
                        lblStatus.Text = "Historicos diarios descargados.";
                    }
                    break;
            }

            ejecutarSiguienteTarea();
        }

        /// <summary>
        /// Raised after a historical download is cancelled. Clearing the queue means a later
        /// ejecutarSiguienteTarea finds nothing to start.
        /// </summary>
        private void cancelarDescargaHistorico()
        {
            this.Invoke(new invokeDelegate(_cancelarDescargaHistorico));
        }

        void _cancelarDescargaHistorico()
        {
            switch (tareaEnCurso())
            {
                case Tarea.DescargarHistoricosHorarios:
                    {
                        lblStatus.Text = "Descarga de historicos horarios cancelados.";
                    }
                    break;
                case Tarea.DescargarHistoricosDiarios:
                    {
                        lblStatus.Text = "Descarga de historicos diarios cancelados.";
                    }
                    break;
            }

            tareas.Clear();
        }

        /// <summary>
        /// Shown for correctora's OnErrorAuditable event; the message blames the failure on the
        /// output file being open in another application.
        /// </summary>
        private void errorReporteAuditable(Correctora c)
        {
            this.Invoke(new invokeDelegate(_errorReporteAuditable));
        }

        private void _errorReporteAuditable()
        {
            MessageBox.Show("" +
                "El archivo esta siendo editado por otra apllicación.\n" +
                "Cierre la aplicación que esta editando el archivo o " +
                "modifique el archivo destino."
                , correctora.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
        #region Manipulacion de componentes

        private void setComponentInitialValues()
        {
            setupHistoricosInitialValues();
            setupEventosAlarmasInitialValues();
        }

        /// <summary>
        /// Page counts default to every page available on the corrector.
        /// </summary>
        private void setupEventosAlarmasInitialValues()
        {
            nupEventosPag.Maximum = correctora.Eventos.PaginasTotales;
            nupEventosPag.Value = nupEventosPag.Maximum;

            nupAlarmasPag.Maximum = correctora.Alarmas.PaginasTotales;
            nupAlarmasPag.Value = nupAlarmasPag.Maximum;
        }

        /// <summary>
        /// Each Desde maximum is one below the matching Hasta maximum, so Desde+1 stays within
        /// Hasta's range when the ValueChanged handlers push Hasta up. Example: with N registers,
        /// Desde ranges from 0 to N-2 and Hasta starts at N-1. These assignments already fire the
        /// handlers wired in InitializeComponent, and the croma ranges reuse the CFI_103 register
        /// counts.
        /// </summary>
        private void setupHistoricosInitialValues()
        {
            nupHorariosDesde.Value = 0;
            nupHorariosDesde.Maximum = CFI_103.CantidadRegHistHorarios - 2;

            nupHorariosHasta.Maximum = CFI_103.CantidadRegHistHorarios - 1;
            nupHorariosHasta.Value = nupHorariosHasta.Maximum;

            nupDiariosDesde.Value = 0;
            nupDiariosDesde.Maximum = CFI_103.CantidadRegHistDiarios - 2;

            nupDiariosHasta.Maximum = CFI_103.CantidadRegHistDiarios - 1;
            nupDiariosHasta.Value = nupDiariosHasta.Maximum;

            nupHorariosCromaDesde.Value = 0;
            nupHorariosCromaDesde.Maximum = CFI_103.CantidadRegHistHorarios - 2;

            nupHorariosCromaHasta.Maximum = CFI_103.CantidadRegHistHorarios - 1;
            nupHorariosCromaHasta.Value = nupHorariosCromaHasta.Maximum;

            nupDiariosCromaDesde.Value = 0;
            nupDiariosCromaDesde.Maximum = CFI_103.CantidadRegHistDiarios - 2;

            nupDiariosCromaHasta.Maximum = CFI_103.CantidadRegHistDiarios - 1;
            nupDiariosCromaHasta.Value = nupDiariosCromaHasta.Maximum;
        }

        /// <summary>
        /// Recomputes every enable from the checkboxes, estado and the output path; it runs after
        /// each option change and at each state transition.
        /// </summary>
        private void syncAllComponent()
        {
            syncHistoricos();
            syncEventosAlarmas();
            syncButtons();
            syncGrupos();
        }

        /// <summary>
        /// Valid when at least one checked item has something to fetch: a range with Desde below
        /// Hasta, a non-zero page count, or the configuration section. Example: only Eventos
        /// checked, with 0 pages, gives false, so Generar stays disabled.
        /// </summary>
        private bool sonValidaLasEntradas()
        {
            bool valido = false;

            //basta con que haya al menos un dato seleccionado para descargar para que el reporte sea valido.
            if (checkHorarios.Checked)
            {
                valido = valido || (nupHorariosDesde.Value < nupHorariosHasta.Value);
            }

            if (checkDiarios.Checked)
            {
                valido = valido || (nupDiariosDesde.Value < nupDiariosHasta.Value);
            }

            if (cromaHorarioCheck.Checked)
            {
                valido = valido || (nupHorariosCromaDesde.Value < nupHorariosCromaHasta.Value);
            }

            if (cromaDiarioCheck.Checked)
            {
                valido = valido || (nupDiariosCromaDesde.Value < nupDiariosCromaHasta.Value);
            }

            valido = valido || ((checkEventos.Checked) && (!nupEventosPag.Value.Equals(0m)));
            valido = valido || ((checkAlarmas.Checked) && (!nupAlarmasPag.Value.Equals(0m)));
            valido = valido || checkCorrectora.Checked;

            return valido;
        }

        #region Manejadores de eventos para la descarga de eventos
        /// <summary>
        /// Before-hook for function 41; it shows the page number counting from one.
        /// </summary>
        private void antesLeerEventos(byte f, Correctora c)
        {
            lblStatus.Text = "Descargando página " + (correctora.PaginaEventos + 1).ToString() + " de eventos...";
        }

        /// <summary>
        /// BeginInvoke queues the continuation and returns at once, so the next read starts after
        /// this hook has returned rather than from inside it.
        /// </summary>
        private void despuesLeerEventos(byte f, byte[] respuesta, Correctora c)
        {
            this.BeginInvoke(new invokeDelegate(_despuesLeerEventos));
        }

        void _despuesLeerEventos()
        {
            // The page number is read back from the correctora, so the label shows the page it
            // reports as current.
            lblStatus.Text = "Página de eventos " + (correctora.PaginaEventos + 1).ToString() + " descargada.";
            ejecutarSiguienteTarea();
        }
        #endregion
        #region Manejadores de eventos para la descarga de alarmas
        /// <summary>
        /// Before-hook for function 44, mirroring the event one.
        /// </summary>
        private void antesLeerAlarmas(byte f, Correctora c)
        {
            lblStatus.Text = "Descargando página " + (correctora.PaginaAlarmas + 1).ToString() + " de alarmas...";
        }

        private void despuesLeerAlarmas(byte f, byte[] respuesta, Correctora c)
        {
            this.BeginInvoke(new invokeDelegate(_despuesLeerAlarmas));
        }

        void _despuesLeerAlarmas()
        {
            lblStatus.Text = "Página de alrmas " + (correctora.PaginaAlarmas + 1).ToString() + " descargada.";
            ejecutarSiguienteTarea();
        }
        #endregion

        #region Manejo de enables
        /// <summary>
        /// Every option group, the output path included, is locked while a run is in progress, so
        /// the values ejecutarTarea reads cannot change mid-run.
        /// </summary>
        private void syncGrupos()
        {
            grpSalida.Enabled = (estado != Estado.Iniciado);
            grpHistoricos.Enabled = (estado != Estado.Iniciado);
            grpCroma.Enabled = (estado != Estado.Iniciado);
            grpEventoAlarma.Enabled = (estado != Estado.Iniciado);
            gprCorrectora.Enabled = (estado != Estado.Iniciado);
        }

        /// <summary>
        /// Generar needs valid inputs, no run in progress and a chosen file. Cancelar is offered
        /// only when Generar is not and a run has taken place, and Cerrar is its inverse. Example:
        /// while Iniciado, Generar is off, Cancelar on and Cerrar off; after Finalizado with the
        /// same inputs, Generar is on, Cancelar off and Cerrar on.
        /// </summary>
        private void syncButtons()
        {
            botonGenerar.Enabled = (sonValidaLasEntradas() &&
                            estado != Estado.Iniciado && !textboxSalida.Text.Equals(""));
            botonCancelar.Enabled = !botonGenerar.Enabled && (estado != Estado.Ninguno);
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

            lblCromaHoraDesde.Enabled = cromaHorarioCheck.Checked;
            nupHorariosCromaDesde.Enabled = cromaHorarioCheck.Checked;
            lblCromaHoraHasta.Enabled = cromaHorarioCheck.Checked;
            nupHorariosCromaHasta.Enabled = cromaHorarioCheck.Checked;

            lblCromaDiaDesde.Enabled = cromaDiarioCheck.Checked;
            nupDiariosCromaDesde.Enabled = cromaDiarioCheck.Checked;
            lblCromaDiaHasta.Enabled = cromaDiarioCheck.Checked;
            nupDiariosCromaHasta.Enabled = cromaDiarioCheck.Checked;
        }
        #endregion
        #endregion
        #region Manejadores de eventos

        #region Manejadores de eventos del formulario
        /// <summary>
        /// First enable pass, once the controls and ranges exist.
        /// </summary>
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
        /// Keeps Hasta at least one above Desde. Example: with Desde at 5, lowering Hasta to 5
        /// resets it to 6.
        /// </summary>
        private void nupHorariosHasta_ValueChanged(object sender, EventArgs e)
        {
            if (nupHorariosHasta.Value - 1 < nupHorariosDesde.Value)
            {
                nupHorariosHasta.Value = (short)(nupHorariosDesde.Value + 1);
            }
        }

        /// <summary>
        /// Pushes Hasta up when Desde reaches it. Example: Desde 10 with Hasta 10 sets Hasta to 11,
        /// which fits because Desde's maximum is one below Hasta's.
        /// </summary>
        private void nupHorariosDesde_ValueChanged(object sender, EventArgs e)
        {
            if ((nupHorariosDesde.Value + 1 > nupHorariosHasta.Value))
            {
                nupHorariosHasta.Value = (short)(nupHorariosDesde.Value + 1);
            }
        }


        private void checkCorrectora_CheckedChanged(object sender, EventArgs e)
        {
            syncAllComponent();
        }

        /// <summary>
        /// Builds the queue first, since ejecutarTareas starts on it at once. The stream overwrites
        /// the file (append false) with the system default encoding and a buffer size of 256; if
        /// opening it throws, the exception is caught and the run still starts. The report's start
        /// and end events are wired before any task runs.
        /// </summary>
        private void botonGenerar_Click(object sender, EventArgs e)
        {
            generarListaTareas();

            auditable = correctora.reporteAuditable();

            try
            {
                auditable.Salida = new StreamWriter(textboxSalida.Text, false, System.Text.Encoding.Default, 256);
            }
            catch
            {
            }

            auditable.OnComienzo += comienzoReporteAuditable;
            auditable.OnFinal += finReporteAuditable;

            ejecutarTareas();
            syncAllComponent();
        }

        /// <summary>
        /// Blocks closing during a run. After a finished run it rereads the alarm and event pages
        /// that were current when the form opened, using page 0 where the saved value is
        /// NingunaPagina; a cancelled or never-started run skips this.
        /// </summary>
        private void UIReporteAuditable_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = this.Ejecutando;
            if (e.Cancel) return;
            if (estado != Estado.Ninguno && estado != Estado.Cancelado) 
            {
                if (paginaInicialAlarma == VariableLista.NingunaPagina)
                {
                    correctora.leerAlarmas(0);
                }
                else
                {
                    correctora.leerAlarmas(paginaInicialAlarma);
                }
                if (paginaInicialEvento == VariableLista.NingunaPagina)
                {
                    correctora.leerEventos(0);
                }
                else
                {
                    correctora.leerEventos(paginaInicialEvento);
                }

            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Closes and detaches the output stream before cancelling, so the partial file is
        /// released; auditable is null if Generar was never pressed.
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
        /// Dispose also unhooks the correctora events and function hooks that the constructor
        /// added.
        /// </summary>
        private void UIReporteAuditable_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Choosing a file changes textboxSalida, whose TextChanged handler re-evaluates Generar.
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

        /// <summary>
        /// The box is read-only, so only the file dialog changes its text.
        /// </summary>
        private void textboxSalida_TextChanged_1(object sender, EventArgs e)
        {
            syncButtons();
        }

        private void nupDiarioCromaHasta_ValueChanged(object sender, EventArgs e)
        {

        }

        private void cromaHorarioCheck_CheckedChanged(object sender, EventArgs e)
        {
            syncAllComponent();
        }

        private void cromaDiarioCheck_CheckedChanged(object sender, EventArgs e)
        {
            syncAllComponent();
        }


        /// <summary>
        /// Same rule as the hourly range, applied to the croma hourly range.
        /// </summary>
        private void nupHorariosCromaDesde_ValueChanged(object sender, EventArgs e)
        {
            if ((nupHorariosCromaDesde.Value + 1 > nupHorariosCromaHasta.Value))
            {
                nupHorariosCromaHasta.Value = (short) (nupHorariosCromaDesde.Value + 1);
            }
        }

        /// <summary>
        /// Same rule for the daily range; Desde's maximum leaves room for Hasta.
        /// </summary>
        private void nupDiariosDesde_ValueChanged(object sender, EventArgs e)
        {
            if ((nupDiariosDesde.Value + 1 > nupDiariosHasta.Value))
            {
                nupDiariosHasta.Value = (short) (nupDiariosDesde.Value + 1);
            }
        }

        /// <summary>
        /// Same rule for the croma daily range.
        /// </summary>
        private void nupDiariosCromaDesde_ValueChanged(object sender, EventArgs e)
        {
            if ((nupDiariosCromaDesde.Value + 1 > nupDiariosCromaHasta.Value))
            {
                nupDiariosCromaHasta.Value = (short) (nupDiariosCromaDesde.Value + 1);
            }
        }
    }
}
