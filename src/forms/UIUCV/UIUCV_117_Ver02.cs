/*
 * Adapts the configuration window for one model of volume corrector, "UCV_117_Ver02", by building
 * its model object, wiring UI callbacks to device function numbers, and adding the screens for
 * this model. crearCorrectora creates the model and calls crearHandlers, which registers
 * before/after handlers keyed by function number; when the model runs a function those handlers
 * update the status label, the menus and the group tree. _syncMenu recomputes which menus are
 * enabled from login, busy and frozen-sensor state, and most after-handlers call it. Group edit,
 * send and download clicks branch on the group's folder and group names, opening dialogs for
 * alarms, calibration, chromatography and historical downloads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;
using Correctoras.src.core.ModelUCV.Alarmas;
using Correctoras.src.core.enums;
using Correctoras.src.forms.UIUCV;
using Correctoras.src.forms.UIUCV.Tests;
using Correctoras.Properties;

namespace Correctoras.src.forms.UIUCV
{
    /// <summary>
    /// Form for the "UCV_117_Ver02" corrector: it chains to the Ver01 form and overrides the setup,
    /// menu-sync and group-action hooks that form exposes.
    /// </summary>
    public class UIUCV_117_Ver02 : UIUCV_117_Ver01
    {
        /// <summary>
        /// Test-menu entry that opens the historical-download test screen;
        /// crearMenuPruebaHistoricos creates it during InitMyComponent.
        /// </summary>
        protected ToolStripMenuItem menuPruebaHistoricos;
        /// <summary>
        /// Designer container; InitializeComponent creates it and Dispose releases it when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Parameterless constructor with an empty body: it neither calls InitializeComponent nor
        /// subscribes the row-drawing handler, so components stays null and Dispose skips it.
        /// </summary>
        public UIUCV_117_Ver02()
        {

        }

        /// <summary>
        /// Runtime constructor; the base constructor gets the port, password and offline flag
        /// first, and only then is the designer container created here.
        /// </summary>
        public UIUCV_117_Ver02(string port, string password, bool tabajarSinConexion) :
            base(port, password, tabajarSinConexion)
        {
            InitializeComponent();
            // Routes the grid's row-painting callback to onDibujarVariable, which greys out
            // read-only chromatography rows.
            this.OnDrawingVariable += new DibujadorVariable(onDibujarVariable);
        }

        /// <summary>
        /// Adds this model's group icons after the base icons; each key string is the group name
        /// the tree uses to look the icon up, so renaming a group requires renaming its key here.
        /// </summary>
        protected override void CrearListaIconos()
        {
            base.CrearListaIconos();
            this.listaIconos.Images.Add("Condiciones Base", Resources.icoPresionTemperatura);
            this.listaIconos.Images.Add("Presión Auxiliar", Resources.icoPresionDiferencial);
            this.listaIconos.Images.Add("Cero y span", Resources.icoTurbina);
            this.listaIconos.Images.Add("Calib. Presión Auxiliar", Resources.icoCurvaCalibracion);
            this.listaIconos.Images.Add("Sistema Unidades", Resources.icoSisUnid);
            this.listaIconos.Images.Add("Calculo Fpv", Resources.icoCalculoFPV);
        }

        /// <summary>
        /// Builds the model for this form and hooks its events; the trabajarSinConexion flag is
        /// passed straight to the model.
        /// </summary>
        protected override void crearCorrectora(bool trabajarSinConexion)
        {
            // Fixed serial settings are COM1, 9600 baud, 8 data bits, no parity, one stop bit,
            // with LRC frame validation; these values are hard-coded here rather than taken from
            // the port argument of the constructor.
            this.Modelo = new UCV_117_Ver02("COM1", 9600, 8, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, trabajarSinConexion,
                TipoValidTrama.LRC);
            Correctora.appDirectory();
            // Handlers can only be attached once Modelo exists, so this call has to stay after the
            // assignment above.
            this.crearHandlers();
        }

        /// <summary>
        /// Registers every before/after handler by device function number, pairing read and write
        /// functions of the same data block so the status label and views follow each exchange.
        /// </summary>
        protected override void crearHandlers()
        {
            ((UCV_117_Ver02)this.Modelo).OnPrimerLogin += new Correctora.PrimerLogin(this.onLogin);
            // Connection errors and invalid function groups are reported through onError and
            // onGrupoFuncInvalido inherited from the base form.
            this.Modelo.ErrorConeccion += new ConnectionErrorHandler(this.onError);
            this.Modelo.GrupoFuncionInvalido += new FunctionGroupInvalid(this.onGrupoFuncInvalido);
            // Function 1 is the one followed by despuesDeLogin, so the post-login refresh runs
            // after it completes.
            this.Modelo.agregarDespuesDeEjecFuncion(1, new AfterExecFuncHandler(this.despuesDeLogin));
            this.Modelo.agregarAntesDeEjecFuncion(3, new BeforeExecFuncHandler(this.antesDeLeerConfig));
            this.Modelo.agregarDespuesDeEjecFuncion(3, new AfterExecFuncHandler(this.despuesDeLeerConfig));
            this.Modelo.agregarAntesDeEjecFuncion(2, new BeforeExecFuncHandler(this.antesDeEscribirConfig));
            this.Modelo.agregarDespuesDeEjecFuncion(2, new AfterExecFuncHandler(this.despuesDeEscribirConfig));

            this.Modelo.agregarAntesDeEjecFuncion(6, new BeforeExecFuncHandler(this.antesDeLeerActuales));
            this.Modelo.agregarDespuesDeEjecFuncion(6, new AfterExecFuncHandler(this.despuesDeLeerActuales));

            this.Modelo.agregarAntesDeEjecFuncion(17, new BeforeExecFuncHandler(this.antesDeLeerCalibTemp));
            this.Modelo.agregarDespuesDeEjecFuncion(17, new AfterExecFuncHandler(this.despuesDeLeerCalibTemp));
            this.Modelo.agregarAntesDeEjecFuncion(16, new BeforeExecFuncHandler(this.antesDeEscribirCalibTemp));
            this.Modelo.agregarDespuesDeEjecFuncion(16, new AfterExecFuncHandler(this.despuesDeEscribirCalibTemp));
            this.Modelo.agregarAntesDeEjecFuncion(18, new BeforeExecFuncHandler(this.antesDeEscribirCalibPresion));
            this.Modelo.agregarDespuesDeEjecFuncion(18, new AfterExecFuncHandler(this.despuesDeEscribirCalibPresion));
            this.Modelo.agregarAntesDeEjecFuncion(20, new BeforeExecFuncHandler(this.antesDeCongelarTemperatura));
            this.Modelo.agregarDespuesDeEjecFuncion(20, new AfterExecFuncHandler(this.despuesDeCongelarTemperatura));
            this.Modelo.agregarAntesDeEjecFuncion(21, new BeforeExecFuncHandler(this.antesDeDescongelarTemperatura));
            this.Modelo.agregarDespuesDeEjecFuncion(21, new AfterExecFuncHandler(this.despuesDeDescongelarTemperatura));
            this.Modelo.agregarAntesDeEjecFuncion(19, new BeforeExecFuncHandler(this.antesDeLeerCalibPres));
            this.Modelo.agregarDespuesDeEjecFuncion(19, new AfterExecFuncHandler(this.despuesDeLeerCalibPres));
            this.Modelo.agregarAntesDeEjecFuncion(18, new BeforeExecFuncHandler(this.antesDeEscribirCalibPres));
            this.Modelo.agregarDespuesDeEjecFuncion(18, new AfterExecFuncHandler(this.despuesDeEscribirCalibPres));
            this.Modelo.agregarAntesDeEjecFuncion(22, new BeforeExecFuncHandler(this.antesDeCongelarPresion));
            this.Modelo.agregarDespuesDeEjecFuncion(22, new AfterExecFuncHandler(this.despuesDeCongelarPresion));
            this.Modelo.agregarAntesDeEjecFuncion(23, new BeforeExecFuncHandler(this.antesDeDescongelarPresion));
            this.Modelo.agregarDespuesDeEjecFuncion(23, new AfterExecFuncHandler(this.despuesDeDescongelarPresion));
            this.Modelo.agregarAntesDeEjecFuncion(5, new BeforeExecFuncHandler(this.antesDeLeerCromatografia));
            this.Modelo.agregarDespuesDeEjecFuncion(5, new AfterExecFuncHandler(this.despuesDeLeerCromatografia));

            // A second after-handler is attached to function 5, so completing that read also
            // reaches despuesDeSincronizar in addition to the chromatography handler.
            this.Modelo.agregarDespuesDeEjecFuncion(5, new AfterExecFuncHandler(this.despuesDeSincronizar));

            this.Modelo.agregarAntesDeEjecFuncion(4, new BeforeExecFuncHandler(this.antesDeEscribirCromatografia));
            this.Modelo.agregarDespuesDeEjecFuncion(4, new AfterExecFuncHandler(this.despuesDeEscribirCromatografia));

            // Function 9 is wired through a virtual method so a derived form can replace the
            // historical-pointer handlers without redefining this whole method.
            this.agregarAntesDeEjecFuncionPunterosHistoricos();

            this.Modelo.agregarAntesDeEjecFuncion(13, new BeforeExecFuncHandler(this.antesDeLeerPuertos));
            this.Modelo.agregarDespuesDeEjecFuncion(13, new AfterExecFuncHandler(this.despuesDeLeerPuertos));
            this.Modelo.agregarAntesDeEjecFuncion(12, new BeforeExecFuncHandler(this.antesDeEscribirConfigPuertos));
            this.Modelo.agregarDespuesDeEjecFuncion(12, new AfterExecFuncHandler(this.despuesDeEscribirConfigPuertos));
            this.Modelo.agregarAntesDeEjecFuncion(15, new BeforeExecFuncHandler(this.antesDeLeerFechaHora));
            this.Modelo.agregarDespuesDeEjecFuncion(15, new AfterExecFuncHandler(this.despuesDeLeerFechaHora));
            this.Modelo.agregarAntesDeEjecFuncion(14, new BeforeExecFuncHandler(this.antesDeEscribirFechaHora));
            this.Modelo.agregarDespuesDeEjecFuncion(14, new AfterExecFuncHandler(this.despuesDeEscribirFechaHora));
            this.Modelo.agregarAntesDeEjecFuncion(41, new BeforeExecFuncHandler(this.antesDeLeerEventos));
            this.Modelo.agregarDespuesDeEjecFuncion(41, new AfterExecFuncHandler(this.despuesDeLeerEventos));

            this.Modelo.agregarAntesDeEjecFuncion(66, new BeforeExecFuncHandler(this.antesDeLeerConfiguracionAlarmas));
            this.Modelo.agregarDespuesDeEjecFuncion(66, new AfterExecFuncHandler(this.despuesDeLeerConfiguracionAlarmas));
            this.Modelo.agregarAntesDeEjecFuncion(67, new BeforeExecFuncHandler(this.antesDeEscribirConfiguracionAlarmas));
            this.Modelo.agregarDespuesDeEjecFuncion(67, new AfterExecFuncHandler(this.despuesDeEscribirConfiguracionAlarmas));
            this.Modelo.agregarAntesDeEjecFuncion(44, new BeforeExecFuncHandler(this.antesDeLeerAlarmas));
            this.Modelo.agregarDespuesDeEjecFuncion(44, new AfterExecFuncHandler(this.despuesDeLeerAlarmas));

            (this.Modelo as UCV_117_Ver02).ProgresHistHorarioPorFecha += new Correctoras.src.core.Secuencia.Progreso(this.onProgressHistHorario);
            (this.Modelo as UCV_117_Ver02).ProgresHistDiarioPorFecha += new Correctoras.src.core.Secuencia.Progreso(this.onProgressHistDiario);

            (this.Modelo as UCV_117_Ver02).OnInicioDescarga += new Correctora.EventoDeHistorico(this.onInicioDescarga);
            (this.Modelo as UCV_117_Ver02).OnCancelarDescargaHistorico += new Correctora.EventoDeHistorico(this.onDescargaCancelada);
            (this.Modelo as UCV_117_Ver02).OnFinDescargaHistorico += new Correctora.EventoDeHistorico(this.onFinalDescarga);

            // Functions 81 and 82 read and send the display configuration.
            this.Modelo.agregarAntesDeEjecFuncion(81, new BeforeExecFuncHandler(this.antesDeLeerConfigDisplay));
            this.Modelo.agregarDespuesDeEjecFuncion(81, new AfterExecFuncHandler(this.despuesDeLeerConfigDisplay));
            this.Modelo.agregarAntesDeEjecFuncion(82, new BeforeExecFuncHandler(this.antesDeEnviarConfigDisplay));
            this.Modelo.agregarDespuesDeEjecFuncion(82, new AfterExecFuncHandler(this.despuesDeEnviarConfigDisplay));

            // Standard and actual output configurations each have a read function (48, 49) and a
            // write function (54, 55).
            this.Modelo.agregarAntesDeEjecFuncion(48, new BeforeExecFuncHandler(this.antesDeLeerConfigSalidaSTD));
            this.Modelo.agregarDespuesDeEjecFuncion(48, new AfterExecFuncHandler(this.despuesDeLeerConfigSalidaSTD));
            this.Modelo.agregarAntesDeEjecFuncion(54, new BeforeExecFuncHandler(this.antesDeEscribirConfigSalidaSTD));
            this.Modelo.agregarDespuesDeEjecFuncion(54, new AfterExecFuncHandler(this.despuesDeEscribirConfigSalidaSTD));

            this.Modelo.agregarAntesDeEjecFuncion(49, new BeforeExecFuncHandler(this.antesDeLeerConfigSalidaACT));
            this.Modelo.agregarDespuesDeEjecFuncion(49, new AfterExecFuncHandler(this.despuesDeLeerConfigSalidaACT));
            this.Modelo.agregarAntesDeEjecFuncion(55, new BeforeExecFuncHandler(this.antesDeEscribirConfigSalidaACT));
            this.Modelo.agregarDespuesDeEjecFuncion(55, new AfterExecFuncHandler(this.despuesDeEscribirConfigSalidaACT));

            // Only an after-handler is needed for the totalizer reset, function 80.
            this.Modelo.agregarDespuesDeEjecFuncion(80, new AfterExecFuncHandler(this.despuesDeResetTotalizados));

            // Functions 8 and 7 read live pressure and temperature values; they have no
            // before-handler, so no status text is shown while they run.
            this.Modelo.agregarDespuesDeEjecFuncion(8, new AfterExecFuncHandler(this.despuesDeLeerPresion));
            this.Modelo.agregarDespuesDeEjecFuncion(7, new AfterExecFuncHandler(this.despuesDeLeerTemperatura));

            this.Modelo.agregarAntesDeEjecFuncion(83, new BeforeExecFuncHandler(this.antesDeEscribirTotalizados));
            this.Modelo.agregarDespuesDeEjecFuncion(83, new AfterExecFuncHandler(this.despuesDeEscribirTotalizados));

            // Auxiliary-pressure zero/span and calibration functions are registered through a
            // virtual method; freeze and unfreeze of auxiliary pressure (24, 25) stay here.
            this.crearHandlersDePresionAuxiliar();
            this.Modelo.agregarAntesDeEjecFuncion(24, new BeforeExecFuncHandler(this.antesDeCongelarPresAux));
            this.Modelo.agregarDespuesDeEjecFuncion(24, new AfterExecFuncHandler(this.despuesDeCongelarPresAux));
            this.Modelo.agregarAntesDeEjecFuncion(25, new BeforeExecFuncHandler(this.antesDeDescongelarPresAux));
            this.Modelo.agregarDespuesDeEjecFuncion(25, new AfterExecFuncHandler(this.despuesDeDescongelarPresAux));

            // Functions 10 and 11 are followed by handlers for the last saved daily and hourly
            // records; the hourly handler has an empty body.
            this.Modelo.agregarDespuesDeEjecFuncion(10, new AfterExecFuncHandler(this.descargarUltimoRegistroHistoricoDiarioGuardado));

            this.Modelo.agregarDespuesDeEjecFuncion(11, new AfterExecFuncHandler(this.descargarUltimoRegistroHistoricoHorarioGuardado));

            // After writes 86 and 88 of the last daily and hourly register, the menus are
            // resynchronized.
            this.Modelo.agregarDespuesDeEjecFuncion(86, new AfterExecFuncHandler(this.despuesEscribirUltimoRegDiario));

            this.Modelo.agregarDespuesDeEjecFuncion(88, new AfterExecFuncHandler(this.despuesEscribirUltimoRegHorario));

            
        }

        /// <summary>
        /// Virtual hook for the historical-pointer functions; derived forms can override it to
        /// attach different handlers for function 9.
        /// </summary>
        protected virtual void agregarAntesDeEjecFuncionPunterosHistoricos()
        {
            this.Modelo.agregarAntesDeEjecFuncion(9, new BeforeExecFuncHandler(this.antesDeLeerPunterosHistoricos));
            this.Modelo.agregarDespuesDeEjecFuncion(9, new AfterExecFuncHandler(this.despuesDeLeerPunterosHistoricos));
        }

        /// <summary>
        /// Override that only forwards to the base implementation; it gives derived forms a point
        /// to extend the synchronize step.
        /// </summary>
        protected override void despuesDeSincronizar(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeSincronizar(numero, respuesta, c);
        }


        /// <summary>
        /// Registers the auxiliary-pressure zero/span (31 read, 30 write) and calibration (27 read
        /// calibration, 28 read pressure, 26 write calibration) handlers.
        /// </summary>
        protected virtual void crearHandlersDePresionAuxiliar()
        {
            //Cero y Span Presion Auxiliar
            this.Modelo.agregarAntesDeEjecFuncion(31, new BeforeExecFuncHandler(this.antesDeLeerCeroSpanPresAux));
            this.Modelo.agregarDespuesDeEjecFuncion(31, new AfterExecFuncHandler(this.despuesDeLeerCeroSpanPresAux));
            this.Modelo.agregarAntesDeEjecFuncion(30, new BeforeExecFuncHandler(this.antesDeEscribirCeroSpanPresAux));
            this.Modelo.agregarDespuesDeEjecFuncion(30, new AfterExecFuncHandler(this.despuesDeEscribirCeroSpanPresAux));

            //Calibración de Presion Auxiliar
            this.Modelo.agregarAntesDeEjecFuncion(27, new BeforeExecFuncHandler(this.antesDeLeerCalibPresAux));
            // The write handlers for these blocks reuse the read completion handlers, so after a
            // write the views are refreshed as they are after a read.
            this.Modelo.agregarDespuesDeEjecFuncion(27, new AfterExecFuncHandler(this.despuesDeLeerCalibPresAux));
            this.Modelo.agregarAntesDeEjecFuncion(28, new BeforeExecFuncHandler(this.antesDeLeerPressAux));
            this.Modelo.agregarDespuesDeEjecFuncion(28, new AfterExecFuncHandler(this.despuesDeLeerPressAux));
            this.Modelo.agregarAntesDeEjecFuncion(26, new BeforeExecFuncHandler(this.antesDeEscribirCalibPresAux));
            this.Modelo.agregarDespuesDeEjecFuncion(26, new AfterExecFuncHandler(this.despuesDeEscribirCalibPresAux));
        }





        /// <summary>
        /// Extends the base menu construction by adding the historical-download test entry.
        /// </summary>
        protected override void InitMyComponent()
        {
            base.InitMyComponent();

            this.crearMenuPruebaHistoricos();
        }

        /// <summary>
        /// Creates the test menu item with its click handler and appends it to the Tests menu;
        /// MenuTests must already exist when this runs.
        /// </summary>
        protected virtual void crearMenuPruebaHistoricos()
        {
            this.menuPruebaHistoricos = new ToolStripMenuItem("Prueba de descarga de históricos", null, this.menuPruebaHistoricosClick);
            this.MenuTests.DropDownItems.Add(this.menuPruebaHistoricos);
        }

        /// <summary>
        /// Recomputes enabled, checked and text states of every menu from the model's busy flag,
        /// logged-in user and frozen sensors, then refreshes the form.
        /// </summary>
        protected override void _syncMenu()
        {
            base._syncMenu();
            // A direct cast is used, so a model that is not UCV_117_Ver02 throws
            // InvalidCastException here.
            UCV_117_Ver02 c = (UCV_117_Ver02)this.Modelo;

            this.MenuPrincipal();
            // Busy state is read once and reused so all menus in this pass agree on it.
            bool ocupada = Modelo.Ocupada;
            this.MenuArchivo.Enabled = !ocupada;
            this.MenuAyuda.Enabled = !ocupada;
            this.MenuCalibracion.Enabled = !ocupada;

            // Calibration needs a logged-in user and an idle device.
            this.menuCalibracion.Enabled = (this.Modelo.HayUsuarioLogueado && !ocupada);
            // Each freeze item shows a check and changes its caption to report the current frozen
            // state, so the same item serves both to freeze and to show it.
            this.menuPresionCongelada.Checked = c.PresionCongelada;
            if (c.PresionCongelada)
                this.menuPresionCongelada.Text = "Presión congelada";
            else
                this.menuPresionCongelada.Text = "Congelar Presión";

            this.menuTemperaturaCongelada.Checked = c.TemperaturaCongelada;
            if (c.TemperaturaCongelada)
                this.menuTemperaturaCongelada.Text = "Temperatura congelada";
            else
                this.menuTemperaturaCongelada.Text = "Congelar Temperatura";

            this.menuPresionAuxCongelada.Checked = c.PresionAuxCongelada;
            if (c.PresionAuxCongelada)
                this.menuPresionAuxCongelada.Text = "Presión Auxiliar congelada";
            else
                this.menuPresionAuxCongelada.Text = "Congelar Presión Auxiliar";

            // Only one sensor may be frozen at a time: the first checked item, in the order
            // auxiliary pressure, temperature, pressure, becomes congelado.
            ToolStripMenuItem congelado = null;
            List<ToolStripMenuItem> itemsCongelaci = new List<ToolStripMenuItem>();
            itemsCongelaci.AddRange(new ToolStripMenuItem[] { this.menuPresionAuxCongelada, this.menuTemperaturaCongelada, this.menuPresionCongelada });
            foreach (ToolStripMenuItem mi in itemsCongelaci)
            {
                // Unchecked items set congelado back to null, so the loop keeps scanning until a
                // checked item is found and breaks there.
                congelado = (mi.Checked) ? mi : null;
                if (congelado != null)
                    break;
            }
            // If one item is frozen only that item stays enabled so it can be unfrozen; if none is
            // frozen all three are enabled. Example: temperature frozen leaves temperature enabled
            // and both pressure items disabled.
            foreach (ToolStripMenuItem mi in itemsCongelaci)
            {
                mi.Enabled = (mi == congelado || congelado == null);
            }

            // Starting and verifying calibration are allowed only while some sensor is frozen.
            this.menuIniciarCalibracion.Enabled = congelado != null;
            this.menuVerificarCalibracion.Enabled = this.menuIniciarCalibracion.Enabled;

            // The totalizer menu needs a logged-in user and an idle device; the second line ANDs
            // in the busy check.
            this.menuTotalizado.Enabled = this.Modelo.HayUsuarioLogueado;
            this.menuTotalizado.Enabled &= !ocupada;

            // The historical menu is enabled only when a historical list is selected, a user is
            // logged in, that list has at least one item and the device is idle; with no selection
            // it is disabled.
            if (this.historicoSeleccionado != null)
            {
                this.menuHistoricos.Enabled = true;
                this.menuHistoricos.Enabled &= this.Modelo.HayUsuarioLogueado;
                this.menuHistoricos.Enabled &= this.historicoSeleccionado.Items.Count != 0;
                this.menuHistoricos.Enabled &= !this.Modelo.Ocupada;
            }
            else
                this.menuHistoricos.Enabled = false;

            // Reports and current-values menus follow the same rule: logged-in user and not busy.
            this.menuReportes.Enabled = this.Modelo.HayUsuarioLogueado;
            this.menuReportes.Enabled &= !ocupada;
            this.MenuActuales.Enabled = this.Modelo.HayUsuarioLogueado;
            this.MenuActuales.Enabled &= !ocupada;


            // The form itself is refreshed last, after every menu state has been set.
            this.syncForm();
        }

        /// <summary>
        /// Handles the download action of a group by its folder and group names: events and alarms
        /// refresh from the device, historicals open a range dialog and start the chosen download.
        /// </summary>
        protected override void GrupoDescargarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            // The "as" cast yields null for a model of another type, and the branches below would
            // then throw NullReferenceException.
            UCV_117 c = uiCorrectora.Modelo as UCV_117;
            string nGF = uiGrupo.Modelo.Facil.Nombre;
            string n = uiGrupo.Modelo.Nombre;

            //si es descarga de eventos o alarmas
            if (nGF.Equals("Eventos y alarmas") && n.Equals("Eventos"))
            {
                c.refrescarUltimosEventos();
            }
            else if (nGF.Equals("Eventos y alarmas") && n.Equals("Alarmas"))
            {
                c.refrescarUltimasAlarmas();
            }
            //si es descarga de históricos
            else if (nGF.Equals("Históricos") && n.Equals("Diarios"))
            {
                // The daily dialog defaults to the last day, taken from the corrector's clock
                // rather than the PC clock.
                UIHistDiariosVer02 f = new UIHistDiariosVer02(this.Modelo as UCV_117_Ver02);
                f.Desde = c.fechaHora().AddDays(-1);
                f.Hasta = c.fechaHora();
                // The dialog is modal; its Accion property decides which download, if any,
                // follows.
                f.ShowDialog();
                if (f.Accion == UIHistDiariosVer02.Acciones.Todo)
                {
                    this.syncMenu();
                    // Record indices are cast to short, so values above 32767 wrap to negative
                    // numbers before reaching the model.
                    this.iniciarDescarga(f, () => (c as UCV_117_Ver02).leerRegistrosHistoricosDiarios((short)f.registroDesde, (short)f.registroHasta));
                }
                else if (f.Accion == UIHistDiariosVer02.Acciones.Pendientes || f.Accion == UIHistDiariosVer02.Acciones.Aceptar)
                {
                    this.syncMenu();
                    this.iniciarDescarga(f, () => (c as UCV_117_Ver02).leerRegistrosHistoricosDiariosPorFecha(f.Desde, f.Hasta));
                }

            }
            else if (nGF.Equals("Históricos") && n.Equals("Horarios"))
            {
                // Same flow as the daily branch, but the default window is the last hour of the
                // corrector's clock.
                UIHistHorariosVer02 f = new UIHistHorariosVer02(this.Modelo as UCV_117_Ver02);
                f.Desde = c.fechaHora().AddHours(-1);
                f.Hasta = c.fechaHora();
                f.ShowDialog();
                if (f.Accion == UIHistHorariosVer02.Acciones.Todo)
                {
                    this.syncMenu();
                    this.iniciarDescarga(f, () => (c as UCV_117_Ver02).leerRegistrosHistoricosHorarios((short)f.registroDesde, (short)f.registroHasta));
                }
                else if (f.Accion == UIHistHorariosVer02.Acciones.Pendientes || f.Accion == UIHistHorariosVer02.Acciones.Aceptar)
                {
                    this.syncMenu();
                    this.iniciarDescarga(f, () => (c as UCV_117_Ver02).leerRegistrosHistoricosHorariosPorFecha(f.Desde, f.Hasta));
                }

            }
        }

        /// <summary>
        /// Inicia la descarga elegida en el diálogo; si no empieza, avisa y descarta el diálogo.
        /// </summary>
        private void iniciarDescarga(UIHistDiariosVer02 f, Func<bool> iniciar)
        {
            // The dialog is kept alive when the start call returns true; when it returns false or
            // throws, the user is told only for the exception, and the dialog is disposed in both
            // cases.
            try
            {
                if (iniciar()) return;
            }
            catch (Exception e)
            {
                // The exception text is shown in an error box titled with the application name;
                // execution then continues to the disposal below.
                MessageBox.Show("No se pudo iniciar la descarga:\n" + e.Message, this.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            f.Dispose();
        }

        /// <summary>
        /// Handles the edit action of a group; the base form edits every group except alarm
        /// configuration and auxiliary-pressure calibration, which get their own dialogs here.
        /// </summary>
        protected override void GrupoEditarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            string nGF = uiGrupo.Modelo.Facil.Nombre;
            string n = uiGrupo.Modelo.Nombre;

            UCV_117_Ver02 corr = uiCorrectora.Modelo as UCV_117_Ver02;

            // The exclusion keeps the base editor from also opening for the two special groups
            // handled below.
            if (!(nGF.Equals("Eventos y alarmas") && n.Equals("Configuración Alarmas")) && !(nGF.Equals("Presión Auxiliar") && n.Equals("Calib. Presión Auxiliar")))
                base.GrupoEditarClicked(uiGrupo, uiCorrectora);

            if (nGF.Equals("Eventos y alarmas") && n.Equals("Configuración Alarmas"))
            {
                // The alarm dialog edits the model's alarm configuration object directly; the
                // editor and tree are reloaded only if it reports changes.
                ConfiguracionAlarma cfg = corr.ConfiguracionAlarma;
                UIConfiguracionAlarma frmConfig = new UIConfiguracionAlarma(cfg);
                frmConfig.ShowDialog();
                if (frmConfig.HuboCambios)
                {
                    limpiarEditor();
                    cargarGrupoEnEditor(cfg.Grupo);
                    syncGruposEnArbol();
                }
            }
            else if (nGF.Equals("Presión Auxiliar") && n.Equals("Calib. Presión Auxiliar"))
            {

                // Auxiliary-pressure calibration can be edited only while that pressure is frozen;
                // otherwise an information box explains it and nothing opens.
                if (!corr.PresionAuxCongelada)
                {
					MessageBox.Show("Antes de editar la calibración de la presión auxiliar \n" +
                        "debe congelar la presión auxiliar.", corr.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    Calibracion c = corr.CalibracionPresionAux;

                    // The calibration group is selected in the tree before the modal dialog opens
                    // so the editor shows the data being calibrated.
                    this.SeleccionarGrupo(this.uiGrupo(c.Grupo).Modelo);
                    UICalibracionPresionAux ui = new UICalibracionPresionAux(c, corr);
                    ui.ShowDialog();
                    // After the dialog closes, menus are resynchronized because calibration may
                    // change frozen or busy state.
                    this.syncMenu();
                    return;
                } 
            }


        }

        /// <summary>
        /// Opens the calibration dialog for the frozen sensor, checked in the order temperature,
        /// pressure, auxiliary pressure; with none frozen no dialog opens, and the current groups
        /// are refreshed either way.
        /// </summary>
        protected override void menuIniciarCalibracionClick(object sender, EventArgs e)
        {
            UCV_117_Ver02 c = (UCV_117_Ver02)this.Modelo;
            if (c.TemperaturaCongelada)
            {
                Calibracion cal = c.CalibracionTemperatura;
                this.SeleccionarGrupo(this.uiGrupo(cal.Grupo).Modelo);
                UICalibracionTemperatura frm = new UICalibracionTemperatura(cal, c);
                frm.ShowDialog();
            }
            else
                if (c.PresionCongelada)
                {
                    Calibracion cal = c.CalibracionPresion;
                    this.SeleccionarGrupo(this.uiGrupo(cal.Grupo).Modelo);
                    UICalibracionPresion frm = new UICalibracionPresion(cal, c);
                    frm.ShowDialog();
                }
                else 
                    if (c.PresionAuxCongelada)
                    {
                        Calibracion cal = c.CalibracionPresionAux;
                        this.SeleccionarGrupo(this.uiGrupo(cal.Grupo).Modelo);
                        UICalibracionPresionAux frm = new UICalibracionPresionAux(cal, c);
                        frm.ShowDialog();
                    }
            this.syncGruposActual();
        }

        /// <summary>
        /// Opens the verification dialog for the frozen sensor, checked in the order pressure,
        /// temperature, auxiliary pressure; with none frozen nothing happens.
        /// </summary>
        protected override void menuVerificarCalibracionClick(object sender, EventArgs e)
        {
            UCV_117_Ver02 c = (UCV_117_Ver02)this.Modelo;
            if (c.PresionCongelada)
            {
                Calibracion cal = c.CalibracionPresion;
                this.SeleccionarGrupo(this.uiGrupo(cal.Grupo).Modelo);
                UIVerificPresion frm = new UIVerificPresion(cal, c);
                frm.ShowDialog();
                
            }
            else if (c.TemperaturaCongelada)
            {
                Calibracion cal = c.CalibracionTemperatura;
                this.SeleccionarGrupo(this.uiGrupo(cal.Grupo).Modelo);
                UIVerificTemperatura frm = new UIVerificTemperatura(cal, c);
                frm.ShowDialog();
            }
            else if (c.PresionAuxCongelada)
            {
                Calibracion cal = c.CalibracionPresionAux;
                this.SeleccionarGrupo(this.uiGrupo(cal.Grupo).Modelo);
                UIVerificPresionAux frm = new UIVerificPresionAux(cal, c);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the historical-download test screen modelessly, so the main form stays usable
        /// while it is open.
        /// </summary>
        protected virtual void menuPruebaHistoricosClick(object sender, EventArgs e)
        {
            PantallaPruebaDescargaHistoricos pPDH = new PantallaPruebaDescargaHistoricos(this.Modelo as UCV_117_Ver02);
            pPDH.Show();

        }

        /// <summary>
        /// Chooses an editor for the variable being edited: a display toggle, date and time
        /// pickers, password and totalizer editors, chromatography cells and a generic editor for
        /// the rest.
        /// </summary>
        protected override void editandoVarible(UIVariableSimple v, UICorrectora c)
        {
            // Direct cast of the grid's model; it throws InvalidCastException if the model is
            // another type.
            UCV_117_Ver02 corr = (UCV_117_Ver02)c.Modelo;
            UIVariableSimple uiVariable = v;
            VariableSimple vSimple = (VariableSimple)uiVariable.Modelo;

            // Special variables are looked up by folder, group and name paths; a lookup that
            // returns null simply never matches in the comparisons below.
            VariableSimple variableFechaCorrectora = this.Modelo.variableSimple("Calendario", "Fecha y hora", "Fecha correctora");
            VariableSimple variableHoraCorrectora = this.Modelo.variableSimple("Calendario", "Fecha y hora", "Hora correctora");
            VariableSimple variablePassword = this.Modelo.variableSimple("Cálculo y Sistema", "Contraseña", "Contraseña");
            VariableSimple vTotVolCorregido = Modelo.variableSimple("Actuales", "Totalizados", "Vol. corregido");
            VariableSimple vTotVol = Modelo.variableSimple("Actuales", "Totalizados", "Vol. s/corregir");
            VariableSimple vTotVolCorregidoMes = Modelo.variableSimple("Actuales", "Totalizados", "Vol. corregido mes actual");
            VariableSimple vTotVolMes = Modelo.variableSimple("Actuales", "Totalizados", "Vol. s/corregir mes actual");

            // Variables of the "Variables" group under "Display" are toggled in place without a
            // dialog.
            if (vSimple.Facil.Nombre.Equals("Display") && vSimple.Grupo.Nombre.Equals("Variables"))
            {
                byte cnt = (byte)vSimple.Dato;
                // 0 becomes 1 and any other value becomes 0; for example 3 becomes 0.
                vSimple.Dato = (cnt == 0) ? (byte)1 : (byte)0;
                this.recargarGrupoEnEditor(vSimple.Grupo);
            }
            else
                if (uiVariable.Modelo.CompareTo(variableFechaCorrectora) == 0)
                {
                    // The stored date is a float and is converted to DateTime for the picker and
                    // back on accept; the second argument selects date mode here and time mode in
                    // the next branch.
                    UIEditorFecha edit = new UIEditorFecha(Utilidades.convertirFecha2DateTime((float)vSimple.Dato), true);
                    edit.ShowDialog();
                    if (edit.CambiosAceptados)
                    {
                        vSimple.Dato = Utilidades.convertirDateTime2Fecha(edit.ValorModificado);
                        this.limpiarEditor();
                        this.cargarGrupoEnEditor(vSimple.Grupo);
                    }
                }
                else
                    if (uiVariable.Modelo.CompareTo(variableHoraCorrectora) == 0)
                    {
                        UIEditorFecha edit = new UIEditorFecha(Utilidades.convertirHora2DateTime((float)vSimple.Dato), false);
                        edit.ShowDialog();
                        if (edit.CambiosAceptados)
                        {
                            vSimple.Dato = Utilidades.convertirDateTime2Hora(edit.ValorModificado);
                            this.limpiarEditor();
                            this.cargarGrupoEnEditor(uiVariable.Modelo.Grupo);
                        }

                    }
                    else
                        //métodos de edición especiales 
                        if (vSimple.CompareTo(variablePassword) == 0)
                        {
                            // The password editor is limited to 8 characters and writes the result
                            // to the model's Password property, not to the variable itself.
                            UCV_117 correct = (UCV_117)this.Modelo;
                            UIEditorPassword edit = new UIEditorPassword(correct.Password, 8);
                            edit.ShowDialog();
                            if (edit.CambiosAceptados)
                            {
                                correct.Password = edit.ValorModificado;
                                this.limpiarEditor();
                                this.cargarGrupoEnEditor(variablePassword.Grupo);
                            }
                        }
                        else if (vSimple.CompareTo(vTotVolCorregido) == 0 || vSimple.CompareTo(vTotVol) == 0 ||
                            vSimple.CompareTo(vTotVolCorregidoMes) == 0 || vSimple.CompareTo(vTotVolMes) == 0)
                        {
                            // The four totalizer variables share one editor; the stored value is
                            // cast to uint, so the variable must hold that type.
                            UIEditorTotalizado edit = new UIEditorTotalizado((uint)vSimple.Dato, vSimple.Nombre);
                            edit.ShowDialog();
                            if (edit.CambiosAceptados)
                            {
                                vSimple.Dato = edit.ValorModificado;
                                this.limpiarEditor();
                                this.cargarGrupoEnEditor(vSimple.Grupo);
                            }
                        }
                        else
                            if (vSimple.Grupo.Nombre.Equals("Cromatografía"))
                            {
                                // Chromatography values update only the selected grid cell instead
                                // of reloading the group, which keeps the current row and
                                // selection in place.
                                UIEditor frm = new UIEditor((VariableSimple)uiVariable.Modelo);
                                frm.ShowDialog();
                                if (frm.CambiosAceptados)
                                {
                                    // The edited text is converted to the runtime type of the
                                    // current value before storing it.
                                    frm.VariableSimple.Dato = Utilidades.convertirAObjecto(frm.ValorModificado,
                                      frm.VariableSimple.Dato.GetType());
                                    // SelectedRows[0] assumes a selected row exists; an empty
                                    // selection throws ArgumentOutOfRangeException here.
                                    this.GridEditoresDeVariables.SelectedRows[0].Cells[1].Value = v.Representacion();

                                }
                            }
                            else
                            {
                                // Generic editor path; the selected row index is read before the
                                // editor reload so selection can be restored afterwards.
                                UIEditor frm = new UIEditor((VariableSimple)uiVariable.Modelo);
                                frm.ShowDialog();
                                // -1 marks that no row was selected, which skips the selection
                                // restore below.
                                int fila = (c.GridEditoresDeVariables.SelectedRows.Count > 0) ? c.GridEditoresDeVariables.SelectedRows[0].Index : -1;
                                if (frm.CambiosAceptados)
                                {
                                    object valorModificadoConveretido = Utilidades.convertirAObjecto(
                                      frm.ValorModificado,
                                      frm.VariableSimple.Dato.GetType());
                                    // ModificarDato is used here, unlike the direct Dato
                                    // assignments in the other branches.
                                    frm.VariableSimple.ModificarDato(valorModificadoConveretido);
                                    this.limpiarEditor();
                                    this.cargarGrupoEnEditor(frm.VariableSimple.Grupo);

                                    // When the edited variable is one of the unit selectors, its
                                    // new byte value is copied into the model's matching unit
                                    // property.
                                    if (uiVariable.Modelo.Equals(corr.varUnidadDePresion))
                                    {
                                        corr.UnidadesDePresion = (byte)((VariableSimple)uiVariable.Modelo).Dato;
                                    }
                                    else if (uiVariable.Modelo.Equals(corr.varUnidadDeTemperatura))
                                    {
                                        corr.UnidadesDeTemperatura = (byte)((VariableSimple)uiVariable.Modelo).Dato;
                                    }
                                    else if (uiVariable.Modelo.Equals(corr.varUnidadDeVolumen))
                                    {
                                        corr.UnidadesDeVolumen = (byte)((VariableSimple)uiVariable.Modelo).Dato;
                                    }
                                    // Reloading the editor clears the grid, so the previous row is
                                    // scrolled into view and reselected.
                                    if (fila >= 0)
                                    {
                                        c.GridEditoresDeVariables.ClearSelection();
                                        c.GridEditoresDeVariables.FirstDisplayedScrollingRowIndex = fila;
                                        c.GridEditoresDeVariables.Rows[fila].Selected = true;
                                    }
                                }
                            }


            // The tree is resynchronized after every branch, including ones where the edit was
            // cancelled.
            this.syncGruposEnArbol();
        }

        /// <summary>
        /// Status text shown while auxiliary pressure is being frozen (function 24).
        /// </summary>
        protected void antesDeCongelarPresAux(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Congelando presión auxilar...");
        }

        /// <summary>
        /// After freezing, menus and groups are refreshed so the freeze item shows checked and
        /// calibration becomes available.
        /// </summary>
        protected void despuesDeCongelarPresAux(byte numero, byte[] respuesta, Correctora c)
        {
            this.cambiarEtiquetaEstado("Presión auxilar congelada.");
            this.syncMenu();
            this.syncGruposActual();
        }

        protected void antesDeDescongelarPresAux(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Descongelando presión auxilar...");
        }

        /// <summary>
        /// After unfreezing, the same refresh puts the freeze menus back in their unfrozen state.
        /// </summary>
        protected void despuesDeDescongelarPresAux(byte numero, byte[] respuesta, Correctora c)
        {
            this.cambiarEtiquetaEstado("Presión auxilar descongelada.");
            this.syncMenu();
            this.syncGruposActual();
        }

        //**********************
        //métodos para cero y
        //span de presion auxiliar
        protected void antesDeLeerCeroSpanPresAux(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo cero y span de presión auxiliar...");
        }

        /// <summary>
        /// Refreshes both the current groups and the tree after the zero/span values are read.
        /// </summary>
        protected void despuesDeLeerCeroSpanPresAux(byte numero, byte[] respuesta, Correctora c)
        {
            this.cambiarEtiquetaEstado("Cero y span de presión auxiliar sincronizada.");
            this.syncGruposActual();
            this.syncGruposEnArbol();
        }

        protected void antesDeEscribirCeroSpanPresAux(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo cero y span de presión auxiliar...");
        }

        /// <summary>
        /// Writing zero/span ends with the same refresh as reading it.
        /// </summary>
        protected void despuesDeEscribirCeroSpanPresAux(byte numero, byte[] respuesta, Correctora c)
        {
            this.despuesDeLeerCeroSpanPresAux(numero, respuesta, c);
        }

        //**********************
        //métodos para calibracion 
        //de presion auxiliar
        protected void antesDeLeerCalibPresAux(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo calibración de presión auxiliar...");
        }

        /// <summary>
        /// Refreshes views after reading auxiliary-pressure calibration; the write handler below
        /// reuses it.
        /// </summary>
        protected void despuesDeLeerCalibPresAux(byte numero, byte[] respuesta, Correctora c)
        {
            this.cambiarEtiquetaEstado("Calibración de presión auxiliar sincronizada.");
            this.syncGruposActual();
            this.syncGruposEnArbol();
        }

        //**********************
        //métodos de lectura de presion auxiliar
        protected void antesDeLeerPressAux(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo presión auxiliar...");
        }

        /// <summary>
        /// Refreshes views after a live auxiliary-pressure reading (function 28).
        /// </summary>
        protected void despuesDeLeerPressAux(byte numero, byte[] respuesta, Correctora c)
        {
            this.cambiarEtiquetaEstado("Presión auxiliar sincronizada.");
            this.syncGruposActual();
            this.syncGruposEnArbol();
        }

        //**********************
        //métodos de escritura 
        //de datos de calibración de presion auxiliar
        protected void antesDeEscribirCalibPresAux(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo calibración de presión auxiliar...");
        }

        /// <summary>
        /// Write completion reuses the read completion, so the status says the calibration is
        /// synchronized.
        /// </summary>
        protected void despuesDeEscribirCalibPresAux(byte numero, byte[] respuesta, Correctora c)
        {
            this.despuesDeLeerCalibPresAux(numero, respuesta, c);
        }
        
        /// <summary>
        /// After function 10 completes, only the menus are resynchronized.
        /// </summary>
        protected void descargarUltimoRegistroHistoricoDiarioGuardado(byte numero, byte[] respuesta, Correctora c)
        {
            this.syncMenu();
        }

        /// <summary>
        /// Registered for function 11 but does nothing.
        /// </summary>
        protected void descargarUltimoRegistroHistoricoHorarioGuardado(byte numero, byte[] respuesta, Correctora c)
        {
        }



        /// <summary>
        /// Validates a group before writing it to the device: chromatography checks, a jumper
        /// warning for the meter group and a range check of limited variables, then it writes only
        /// if guardar is still true.
        /// </summary>
        protected override void grupoModificado(Grupo g, Correctora c, bool guardar)
        {
            // Direct cast; a corrector of another type throws InvalidCastException.
            UCV_117_Ver02 correctora = (UCV_117_Ver02)c;
            if (g.Facil.Nombre.Equals("Composición de gas") && g.Nombre.Equals("Cromatografía"))
            {
                string error;

                // puedeEscribirCromatografia reports its reason through the out string, which is
                // shown as is.
                if (!correctora.puedeEscribirCromatografia(out error))
                {
                    MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    guardar = false;
                }
                else
                {
                    // With AGA8, a non-normalized composition opens the normalization dialog;
                    // cancelling it blocks the write, and accepting it re-checks the values.
                    if (correctora.MetodoCalculoFpv == (byte)UCV_117_Ver02.TipoMetodoCalculo.AGA8)
                    {
                        if (!correctora.estaNormalizadaCroma(correctora.noNormalizado()))
                        {
                            UICromaNormVer02 frmCroma = new UICromaNormVer02(c);
                            if (frmCroma.ShowDialog() == DialogResult.Cancel)
                                guardar = false;
                            else
                                if (!correctora.puedeEscribirCromatografia(out error))
                                {
                                    MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    guardar = false;
                                }
                        }
                    }
                    else if (correctora.MetodoCalculoFpv == (byte)UCV_117_Ver02.TipoMetodoCalculo.NX19)
                    {
                        // With NX19, the write is blocked unless the composition sums to 100%.
                        if (!correctora.puedeEscribirNX19())
                        {
                            MessageBox.Show("La suma de los valores de cromatografía debe ser igual a 100%.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            guardar = false;
                        }
                    }
                }
            }
            else if (g.Facil.Nombre.Equals("Cálculo y Sistema") && g.Nombre.Equals("Medidor"))
            {
                // The meter group warns about jumper J16 based on the pulse input type; this is
                // only a warning and does not change guardar.
                string aviso = "ATENCIÓN!!!\n";
                if (correctora.EntradaPulsos == UCV_117.TipoEntradaPulsos.BajaFrecuencia)
                    aviso += "Debe colocar el jumper J16";
                else
                    if (correctora.EntradaPulsos == UCV_117.TipoEntradaPulsos.AltaFrecuencia)
                        aviso += "Debe retirar el jumper J16";
                // If the pulse input type is neither low nor high frequency, the message is still
                // shown without the jumper instruction.
                aviso += ", para el correcto \n";
                aviso += "funcionamiento del contador de pulsos.\n";
                MessageBox.Show(aviso, correctora.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Only variables flagged DatoLimitado with a non-null value are range-checked, using
            // their text form; the first one out of range shows an error and stops the loop.
            foreach (VariableSimple v in g.Variables)
            {
                if(v.DatoLimitado)
                if (v.Dato != null && !v.valorEnRango(v.Dato.ToString()))
                    {
                        Utilidades.MostrarErrorRango(v, v.Nombre); 
                        guardar = false;
                        break;
                    }
            }
            // Writes with the group's write function and the corrector's write timeout, using LRC
            // validation.
            if (guardar) //solo al terminar los casos especiales escribo
                c.ejecutarFuncion(g.FuncionEscritura, c.TimeOutEscritura, TipoValidTrama.LRC);
            // The tree is resynchronized whether or not the write was sent.
            this.syncGruposEnArbol();
        }

        /// <summary>
        /// Validates a group before it is sent and signals refusal by throwing:
        /// OperationCanceledException when the user cancels normalization, a plain Exception after
        /// an error box has been shown.
        /// </summary>
        protected override void GrupoEnviarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            UCV_117_Ver02 c = uiCorrectora.Modelo as UCV_117_Ver02;
            string nGF = uiGrupo.Modelo.Facil.Nombre;
            string n = uiGrupo.Modelo.Nombre;

            if (nGF.Equals("Composición de gas") && n.Equals("Cromatografía"))
            {
                string error;

                if (!c.puedeEscribirCromatografia(out error))
                {
                    MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The exception carries no message because the error box has already informed
                    // the user.
                    throw new Exception();
                }
                // Same AGA8 and NX19 rules as in grupoModificado, with exceptions instead of
                // clearing guardar.
                if (c.MetodoCalculoFpv == (byte)UCV_117_Ver02.TipoMetodoCalculo.AGA8)
                {
                    if (!c.estaNormalizadaCroma(c.noNormalizado()))
                    {
                        UICromaNormVer02 frmCroma = new UICromaNormVer02(c);
                        if (frmCroma.ShowDialog() == DialogResult.Cancel)
                            throw new OperationCanceledException();
                        else
                            if (!c.puedeEscribirCromatografia(out error))
                            {
                                MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                throw new Exception();
                            }
                    }
                }
                else if (c.MetodoCalculoFpv == (byte)UCV_117_Ver02.TipoMetodoCalculo.NX19)
                {
                    if (!c.puedeEscribirNX19())
                    {
                        MessageBox.Show("La suma de los valores de cromatografía debe ser igual a 100%.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw new Exception();
                    }

                }
            }
            else if (nGF.Equals("Cálculo y Sistema"))
            {
                // Every group under "Cálculo y Sistema" must pass the pressure and temperature
                // range check; "Medidor" also needs the meter check.
                string error;
                if (!c.puedeEscribirPresionTemperatura(out error))
                {
                    MessageBox.Show("Valores de Presión y Temperatura fuera de rango:" + error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw new Exception();
                }
                if (n.Equals("Medidor"))
                {
                    if (!c.puedeEscribirMedidor(out error))
                    {
                        MessageBox.Show("Valores de Medidor fuera de rango:" + error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw new Exception();
                    }
                }
            }
            else
            {
                // This branch covers folders other than chromatography and "Cálculo y Sistema".
                string error;
                if (nGF.Equals("Cálculo y Sistema") && n.Equals("Medidor"))
                {
                    if (!c.puedeEscribirMedidor(out error))
                    {
                        MessageBox.Show("Valores de Medidor fuera de rango:" + error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw new Exception();
                    }
                }
            }
        }

        /// <summary>
        /// Painting callback that greys out non-editable rows of the chromatography group by
        /// changing the row's default style.
        /// </summary>
        protected virtual void onDibujarVariable(Variable v, DataGridViewRow selectedRow, DataGridViewCellPaintingEventArgs e)
        {
            VariableSimple vs = v as VariableSimple;
            Font font = null;
            Color color = Color.Black;
            // Painting calls without a row or event arguments are ignored.
            if ((selectedRow == null) || (e == null)) return;

            //Si pertenece a cromatografía y esta no editable, ponerla con formato para indicar no editable
            if ((vs != null) && !vs.Editable && (vs.Grupo.Nombre.Equals("Cromatografía")) && (selectedRow.DefaultCellStyle != null))
            {
                // font is only set here, so rows that do not meet this condition keep their
                // current style.
                font = this.GridEditoresDeVariables.Font;
                color = Color.LightGray;
            }
            //Dibujar la variable si el formato es producto de ella
            if ((selectedRow.DefaultCellStyle != null) && (font != null))
            {
                // The change goes into the row's default style, so it persists on later repaints
                // of that row.
                selectedRow.DefaultCellStyle.Font = font;
                selectedRow.DefaultCellStyle.ForeColor = color;
            }


        }


        /// <summary>
        /// After function 86 writes the last daily register, the menus are resynchronized.
        /// </summary>
        protected void despuesEscribirUltimoRegDiario(byte f, byte[] respuesta, Correctora c)
        {
            this.syncMenu();
        }

        /// <summary>
        /// After function 88 writes the last hourly register, the menus are resynchronized.
        /// </summary>
        protected void despuesEscribirUltimoRegHorario(byte f, byte[] respuesta, Correctora c)
        {
            this.syncMenu();
        }

        /// <summary>
        /// After the base selection handling, selecting the chromatography group moves focus past
        /// the first row when the sensor-presence variable is read-only.
        /// </summary>
        protected override void nodoSeleccionado(object o)
        {
            Grupo g = o as Grupo;
            base.nodoSeleccionado(o);
            // The exact type test excludes subclasses of Grupo, so only plain groups reach the
            // chromatography check.
            if ((o.GetType() == typeof(Grupo)) && (g != null))
            {
                if (g.Nombre.Equals("Cromatografía"))
                {
                    // "SPRG" is read from the model's chromatography group; the cast to
                    // VariableSimple throws if the variable is another type.
                    VariableSimple variablePresenciaSensor = (VariableSimple)Modelo.cromatografia().variable("SPRG");

                    //si la correctora no emite información de cromatografía, me posiciono directamente
                    //en el editor de calidad de gas para ahorrar clicks.
                    if (!(variablePresenciaSensor).Editable)
                        this.GridEditoresDeVariables.CurrentCell = this.GridEditoresDeVariables[0, 1];
                }
            }
        }

        /// <summary>
        /// Loads this model's default configuration from the embedded XML resource, then asks the
        /// model to force a full synchronization.
        /// </summary>
        public override void cargarConfiguracionInicial()
        {
            this.Modelo.CargarXml(Resources.UCV117_Ver02);
            this.Modelo.forzarSincronizacion();
        }

        /// <summary>
        /// Adds a chromatography test entry after the base test items.
        /// </summary>
        protected override void CrearTestsMenu()
        {
            base.CrearTestsMenu();

            UCV_117_Ver02 correctora = this.Modelo as UCV_117_Ver02;

            ToolStripMenuItem menuTestCromatografia = new ToolStripMenuItem("Test de cromatografía");

            // Each click opens a new modal test dialog bound to this model's corrector.
            menuTestCromatografia.Click += (sender, args) => { new frmTestCromatografia(correctora).ShowDialog(); };

            MenuTests.DropDownItems.Add(menuTestCromatografia);
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Designer-generated setup; it only creates the components container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
                      
        }
        #endregion
    }
}
