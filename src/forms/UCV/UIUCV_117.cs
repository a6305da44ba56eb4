/*
 * Main window for the UCV-117: it builds the device model with fixed serial settings and hooks a
 * before and an after handler onto each numbered protocol function, so every read or write updates
 * the status bar and refreshes groups, tree and menus. Menu actions and group buttons cast Modelo
 * to UCV_117 and pick their behavior by the names of the group and its parent. Writes are checked
 * by range and consistency rules before sending, freezing of temperature or pressure gates the
 * calibration dialogs, and history downloads report progress through model events.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.forms.UIUCV;
using Correctoras.Properties;

namespace Correctoras.src.forms.UCV
{
    /// <summary>
    /// Ventana principal del UCV-117 firmware 1.03: manejadores de las funciones del protocolo UCV,
    /// congelado y calibración, totalizados, históricos, reportes y actuales.
    /// </summary>
    public class UIUCV_117 : UICorrectora
    {
        public UIUCV_117()
        {
        }

        /// <summary>
        /// Passes the port, password and offline flag on to UICorrectora, which is expected to call
        /// crearCorrectora.
        /// </summary>
        public UIUCV_117(string puerto, string password, bool trabajarSinConexion)
            : base(puerto, password, trabajarSinConexion)
        {
        }

        #region Creación de la correctora y de sus manejadores

        protected override void crearCorrectora(bool trabajarSinConexion)
        {
            // The model is created with fixed serial parameters, 9600 baud, 8 data bits, no
            // parity, one stop bit and LRC frame validation; the handlers below cast Modelo, so
            // they are registered only after it exists.
            this.Modelo = new UCV_117("COM1", 9600, 8, Parity.None, StopBits.One, trabajarSinConexion, TipoValidTrama.LRC);
            Correctora.appDirectory();
            this.crearHandlers();
        }

        protected override void crearHandlers()
        {
            // Base handlers are registered first; each pair that follows is keyed by a protocol
            // function number, the before handler receiving the number and model and the after
            // handler also receiving the response bytes.
            base.crearHandlers();
            UCV_117 c = (UCV_117)this.Modelo;
            c.OnPrimerLogin += new Correctora.PrimerLogin(this.onLogin);
            c.agregarAntesDeEjecFuncion(3, this.antesDeLeerConfig);
            c.agregarDespuesDeEjecFuncion(3, this.despuesDeLeerConfig);
            c.agregarAntesDeEjecFuncion(2, this.antesDeEscribirConfig);
            c.agregarDespuesDeEjecFuncion(2, this.despuesDeEscribirConfig);

            c.agregarAntesDeEjecFuncion(6, this.antesDeLeerActuales);
            c.agregarDespuesDeEjecFuncion(6, this.despuesDeLeerActuales);

            c.agregarAntesDeEjecFuncion(17, this.antesDeLeerCalibTemp);
            c.agregarDespuesDeEjecFuncion(17, this.despuesDeLeerCalibTemp);
            c.agregarAntesDeEjecFuncion(16, this.antesDeEscribirCalibTemp);
            c.agregarDespuesDeEjecFuncion(16, this.despuesDeEscribirCalibTemp);
            c.agregarAntesDeEjecFuncion(18, this.antesDeEscribirCalibPresion);
            c.agregarDespuesDeEjecFuncion(18, this.despuesDeEscribirCalibPresion);
            c.agregarAntesDeEjecFuncion(20, this.antesDeCongelarTemperatura);
            c.agregarDespuesDeEjecFuncion(20, this.despuesDeCongelarTemperatura);
            c.agregarAntesDeEjecFuncion(21, this.antesDeDescongelarTemperatura);
            c.agregarDespuesDeEjecFuncion(21, this.despuesDeDescongelarTemperatura);
            c.agregarAntesDeEjecFuncion(19, this.antesDeLeerCalibPres);
            c.agregarDespuesDeEjecFuncion(19, this.despuesDeLeerCalibPres);
            c.agregarAntesDeEjecFuncion(22, this.antesDeCongelarPresion);
            c.agregarDespuesDeEjecFuncion(22, this.despuesDeCongelarPresion);
            c.agregarAntesDeEjecFuncion(23, this.antesDeDescongelarPresion);
            c.agregarDespuesDeEjecFuncion(23, this.despuesDeDescongelarPresion);
            c.agregarAntesDeEjecFuncion(5, this.antesDeLeerCromatografia);
            c.agregarDespuesDeEjecFuncion(5, this.despuesDeLeerCromatografia);
            // Function 5 has two after handlers: one reports the chromatography status and the
            // other refreshes the editor groups, the tree and the menus.
            c.agregarDespuesDeEjecFuncion(5, this.despuesDeSincronizar);
            c.agregarAntesDeEjecFuncion(4, this.antesDeEscribirCromatografia);
            c.agregarDespuesDeEjecFuncion(4, this.despuesDeEscribirCromatografia);

            // Function 9 reads the history pointers; records are read in blocks of one, four or
            // twelve, each block size with its own function number (10, 42 and 74 for daily, 11,
            // 43 and 75 for hourly), and only before handlers are hooked because progress arrives
            // through the events below.
            c.agregarAntesDeEjecFuncion(9, this.antesDeLeerPunterosHistoricos);
            c.agregarDespuesDeEjecFuncion(9, this.despuesDeLeerPunterosHistoricos);
            c.agregarAntesDeEjecFuncion(10, this.antesDeLeerUnRegistroHistoricoDiarios);
            c.agregarAntesDeEjecFuncion(42, this.antesDeLeerCuatroRegistroHistoricoDiarios);
            c.agregarAntesDeEjecFuncion(74, this.antesDeLeerDoceRegistroHistoricoDiarios);
            c.agregarAntesDeEjecFuncion(11, this.antesDeLeerUnRegistroHistoricoHorarios);
            c.agregarAntesDeEjecFuncion(43, this.antesDeLeerCuatroRegistroHistoricoHorarios);
            c.agregarAntesDeEjecFuncion(75, this.antesDeLeerDoceRegistroHistoricoHorarios);

            c.agregarAntesDeEjecFuncion(13, this.antesDeLeerPuertos);
            c.agregarDespuesDeEjecFuncion(13, this.despuesDeLeerPuertos);
            c.agregarAntesDeEjecFuncion(12, this.antesDeEscribirConfigPuertos);
            c.agregarDespuesDeEjecFuncion(12, this.despuesDeEscribirConfigPuertos);
            c.agregarAntesDeEjecFuncion(15, this.antesDeLeerFechaHora);
            c.agregarDespuesDeEjecFuncion(15, this.despuesDeLeerFechaHora);
            c.agregarAntesDeEjecFuncion(14, this.antesDeEscribirFechaHora);
            c.agregarDespuesDeEjecFuncion(14, this.despuesDeEscribirFechaHora);
            c.agregarAntesDeEjecFuncion(41, this.antesDeLeerEventos);
            c.agregarDespuesDeEjecFuncion(41, this.despuesDeLeerEventos);

            c.agregarAntesDeEjecFuncion(66, this.antesDeLeerConfiguracionAlarmas);
            c.agregarDespuesDeEjecFuncion(66, this.despuesDeLeerConfiguracionAlarmas);
            c.agregarAntesDeEjecFuncion(67, this.antesDeEscribirConfiguracionAlarmas);
            c.agregarDespuesDeEjecFuncion(67, this.despuesDeEscribirConfiguracionAlarmas);
            c.agregarAntesDeEjecFuncion(44, this.antesDeLeerAlarmas);
            c.agregarDespuesDeEjecFuncion(44, this.despuesDeLeerAlarmas);

            // Progress and the start, cancel and end of a history download come through model
            // events rather than per-function handlers.
            c.ProgresHistHorario += new Secuencia.Progreso(this.onProgressHistHorario);
            c.ProgresHistDiario += new Secuencia.Progreso(this.onProgressHistDiario);
            c.OnInicioDescarga += new Correctora.EventoDeHistorico(this.onInicioDescarga);
            c.OnCancelarDescargaHistorico += new Correctora.EventoDeHistorico(this.onDescargaCancelada);
            c.OnFinDescargaHistorico += new Correctora.EventoDeHistorico(this.onFinalDescarga);

            c.agregarAntesDeEjecFuncion(81, this.antesDeLeerConfigDisplay);
            c.agregarDespuesDeEjecFuncion(81, this.despuesDeLeerConfigDisplay);
            c.agregarAntesDeEjecFuncion(82, this.antesDeEnviarConfigDisplay);
            c.agregarDespuesDeEjecFuncion(82, this.despuesDeEnviarConfigDisplay);
            c.agregarAntesDeEjecFuncion(48, this.antesDeLeerConfigSalidaSTD);
            c.agregarDespuesDeEjecFuncion(48, this.despuesDeLeerConfigSalidaSTD);
            c.agregarAntesDeEjecFuncion(54, this.antesDeEscribirConfigSalidaSTD);
            c.agregarDespuesDeEjecFuncion(54, this.despuesDeEscribirConfigSalidaSTD);
            c.agregarAntesDeEjecFuncion(49, this.antesDeLeerConfigSalidaACT);
            c.agregarDespuesDeEjecFuncion(49, this.despuesDeLeerConfigSalidaACT);
            c.agregarAntesDeEjecFuncion(55, this.antesDeEscribirConfigSalidaACT);
            c.agregarDespuesDeEjecFuncion(55, this.despuesDeEscribirConfigSalidaACT);

            // Functions 80, 8 and 7 get only an after handler, so no status text is shown while
            // they run.
            c.agregarDespuesDeEjecFuncion(80, this.despuesDeResetTotalizados);
            c.agregarDespuesDeEjecFuncion(8, this.despuesDeLeerPresion);
            c.agregarDespuesDeEjecFuncion(7, this.despuesDeLeerTemperatura);
            c.agregarAntesDeEjecFuncion(83, this.antesDeEscribirTotalizados);
            c.agregarDespuesDeEjecFuncion(83, this.despuesDeEscribirTotalizados);
        }

        protected override UIGrupoDeSimples crearGrupoDeSimples(Grupo g)
        {
            // Special editors are chosen by the pair of parent name and group name; any other
            // group falls back to the base editor.
            if (g.Facil.Nombre.Equals("Calendario") && g.Nombre.Equals("Fecha y hora"))
                return new UIGrupoFechaHora(g, this);
            if (g.Facil.Nombre.Equals("Display") && g.Nombre.Equals("Variables"))
                return new UIGrupoDisplayVariables(g, this);
            if (g.Facil.Nombre.Equals("Actuales") && g.Nombre.Equals("Instantáneos"))
                return new UIGrupoActualesInstantaneos(g, this);
            return base.crearGrupoDeSimples(g);
        }

        protected override void CrearListaIconos()
        {
            base.CrearListaIconos();
            // Adds the icon under the name "Presión y Temperatura" to the list the base already
            // filled.
            this.listaIconos.Images.Add("Presión y Temperatura", Resources.icoPresionTemperatura);
        }
        #endregion

        #region Menús

        protected override void InitMyComponent()
        {
            base.InitMyComponent();
            // Inserting at index 0 puts "Leer actuales" above the items the base placed in the
            // menu.
            this.MenuActuales.DropDownItems.Insert(0, new ToolStripMenuItem("&Leer actuales", null, (s, e) => this.leerActuales()));
        }

        protected override void crearMenuCalibracion()
        {
            base.crearMenuCalibracion();
            // Each item toggles the magnitude by the model's current flag; the menu's check mark
            // and text are updated later by syncMenusCongelado.
            this.menuTemperaturaCongelada.Click += (s, e) =>
            {
                UCV_117 c = (UCV_117)this.Modelo;
                if (c.TemperaturaCongelada) c.descongelarTemperatura(); else c.congelarTemperatura();
            };
            this.menuPresionCongelada.Click += (s, e) =>
            {
                UCV_117 c = (UCV_117)this.Modelo;
                if (c.PresionCongelada) c.descongelarPresion(); else c.congelarPresion();
            };
        }

        protected override void crearMenuTotalizados()
        {
            base.crearMenuTotalizados();
            this.menuTotalizado.DropDownItems.Add(new ToolStripMenuItem("&Editar totalizados...", null, (s, e) => this.editarTotalizados()));
            this.menuTotalizado.DropDownItems.Add(new ToolStripMenuItem("&Resetear totalizados...", null, (s, e) =>
            {
                // Totals are reset only after a Yes answer; the after handler for function 80 then
                // reports the result.
                if (MessageBox.Show("¿Poner en cero los totalizados de la correctora?", this.AppName(),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    ((UCV_117)this.Modelo).resetTotalizados();
            }));
        }

        protected override void crearMenuHistoricos()
        {
            base.crearMenuHistoricos();
            this.menuHistoricos.DropDownItems.Add(new ToolStripMenuItem("&Exportar...", null, (s, e) => this.exportarHistorico()));
        }

        protected override void crearMenuReportes()
        {
            base.crearMenuReportes();
            this.menuReportes.DropDownItems.Add(new ToolStripMenuItem("Reporte &auditable...", null,
                (s, e) => new UIReporteAuditable((UCV_117)this.Modelo).ShowDialog(this)));
        }

        protected override void _syncMenu()
        {
            base._syncMenu();
            Correctora c = this.Modelo;
            // Most menus need a logged-in user and an idle model; MenuCalibracion below depends
            // only on the model being idle.
            bool habilitado = c.HayUsuarioLogueado && !c.Ocupada;
            this.MenuCalibracion.Enabled = !c.Ocupada;
            this.menuCalibracion.Enabled = habilitado;
            // The freeze items' check marks must be refreshed first, because the next lines decide
            // their enabled state from Checked.
            this.syncMenusCongelado();
            ToolStripMenuItem[] menus = this.menusCongelado();
            // Once one magnitude is frozen only its own item stays enabled, so the other cannot be
            // frozen until it is unfrozen; with temperature frozen, for example, the pressure item
            // is disabled.
            ToolStripMenuItem congelado = Array.Find(menus, mi => mi.Checked);
            foreach (ToolStripMenuItem mi in menus)
                mi.Enabled = (congelado == null || mi == congelado);
            // Starting or checking a calibration requires some magnitude to be frozen.
            this.menuIniciarCalibracion.Enabled = congelado != null;
            this.menuVerificarCalibracion.Enabled = congelado != null;
            this.menuTotalizado.Enabled = habilitado;
            this.menuReportes.Enabled = habilitado;
            this.MenuActuales.Enabled = habilitado;
            // The histories menu also needs a selected history with at least one row, which
            // exportarHistorico relies on.
            this.menuHistoricos.Enabled = habilitado && this.historicoSeleccionado != null && this.historicoSeleccionado.Items.Count != 0;
            this.syncForm();
        }

        /// <summary>
        /// Ítems de congelado (sólo uno puede estar congelado a la vez).
        /// </summary>
        protected virtual ToolStripMenuItem[] menusCongelado()
        {
            // Overriding this adds freezable magnitudes; _syncMenu applies the one-at-a-time rule
            // to every item returned here.
            return new ToolStripMenuItem[] { this.menuTemperaturaCongelada, this.menuPresionCongelada };
        }

        protected virtual void syncMenusCongelado()
        {
            UCV_117 c = (UCV_117)this.Modelo;
            marcarCongelado(this.menuTemperaturaCongelada, c.TemperaturaCongelada, "Temperatura congelada", "Congelar Temperatura");
            marcarCongelado(this.menuPresionCongelada, c.PresionCongelada, "Presión congelada", "Congelar Presión");
        }

        protected static void marcarCongelado(ToolStripMenuItem mi, bool congelado, string textoCongelado, string textoCongelar)
        {
            // The check mark and the text both follow the model flag, so the item names the
            // current state or the action to take.
            mi.Checked = congelado;
            mi.Text = congelado ? textoCongelado : textoCongelar;
        }

        protected override void menuIniciarCalibracionClick(object sender, EventArgs e)
        {
            UCV_117 c = (UCV_117)this.Modelo;
            // Opens the dialog for the frozen magnitude after selecting its group; if neither is
            // frozen no dialog opens, but the groups are still refreshed.
            if (c.TemperaturaCongelada)
            {
                this.SeleccionarGrupo(c.CalibracionTemperatura.Grupo);
                new UICalibracionTemperatura(c.CalibracionTemperatura, c).ShowDialog(this);
            }
            else if (c.PresionCongelada)
            {
                this.SeleccionarGrupo(c.CalibracionPresion.Grupo);
                new UICalibracionPresion(c.CalibracionPresion, c).ShowDialog(this);
            }
            // Refreshes after the modal dialog closes, since the calibration may have changed the
            // shown values.
            this.syncGruposActual();
        }

        protected override void menuVerificarCalibracionClick(object sender, EventArgs e)
        {
            UCV_117 c = (UCV_117)this.Modelo;
            if (c.PresionCongelada)
            {
                this.SeleccionarGrupo(c.CalibracionPresion.Grupo);
                new UIVerificPresion(c.CalibracionPresion, c).ShowDialog(this);
            }
            else if (c.TemperaturaCongelada)
            {
                this.SeleccionarGrupo(c.CalibracionTemperatura.Grupo);
                new UIVerificTemperatura(c.CalibracionTemperatura, c).ShowDialog(this);
            }
        }

        /// <summary>
        /// Lee los valores instantáneos, la presión y la temperatura.
        /// </summary>
        protected virtual void leerActuales()
        {
            UCV_117 c = (UCV_117)this.Modelo;
            c.leerActualesInstantaneos(c.TipoValidacionTrama);
            c.leerPresion(c.TipoValidacionTrama);
            c.leerTemperatura(c.TipoValidacionTrama);
        }

        /// <summary>
        /// Edita uno a uno los totalizados y ofrece enviarlos a la correctora.
        /// </summary>
        protected virtual void editarTotalizados()
        {
            Grupo g = this.Modelo.grupo("Actuales", "Totalizados");
            bool cambios = false;
            // Shows one editor per editable total and stops at the first cancel, keeping the edits
            // already accepted; with three totals, accepting the first and cancelling the second
            // sets cambios and never shows the third.
            foreach (Variable v in g.Variables.FindAll(x => x.Editable))
            {
                if (!this.editarTotalizado((VariableSimple)v))
                    break;
                cambios = true;
            }
            // The group is reloaded in the editor and tree even when nothing changed or the loop
            // stopped early.
            this.SeleccionarGrupo(g);
            this.recargarGrupoEnEditor(g);
            this.syncGruposEnArbol();
            // Sends only when at least one edit was accepted and the user confirms, using the
            // group's write function and the model's write timeout.
            if (cambios && MessageBox.Show("¿Enviar los totalizados a la correctora?", this.AppName(),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                this.Modelo.ejecutarFuncion(g.FuncionEscritura, this.Modelo.TimeOutEscritura, this.Modelo.TipoValidacionTrama);
        }

        private bool editarTotalizado(VariableSimple vs)
        {
            // A null value starts the editor at 0; otherwise the value must convert to UInt32.
            UIEditorTotalizado edit = new UIEditorTotalizado(vs.Dato == null ? 0 : Convert.ToUInt32(vs.Dato), vs.Nombre);
            edit.ShowDialog(this);
            if (edit.CambiosAceptados)
                vs.Dato = edit.ValorModificado;
            // Returning the acceptance lets editarTotalizados stop the loop and editandoVarible
            // decide whether to reload.
            return edit.CambiosAceptados;
        }

        /// <summary>
        /// Guarda el histórico seleccionado en un archivo de texto separado por ';'.
        /// </summary>
        protected virtual void exportarHistorico()
        {
            // Nothing is exported unless a history is selected.
            VariableLista h = this.historicoSeleccionado;
            if (h == null) return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Archivos de texto (*.txt)|*.txt|Todos los archivos (*.*)|*.*";
                dlg.FileName = h.Nombre + ".txt";
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // The file is overwritten, not appended, and written in the system's default
                // encoding.
                using (StreamWriter w = new StreamWriter(dlg.FileName, false, Encoding.Default))
                {
                    // First a header line from the column names, then one line per row; each cell
                    // goes through Convert.ToString, so a row {1, "x", null} becomes "1;x;".
                    w.WriteLine(string.Join(";", h.Columnas));
                    foreach (object[] item in h.Items)
                        w.WriteLine(string.Join(";", Array.ConvertAll(item, o => Convert.ToString(o))));
                }
                this.cambiarEtiquetaEstado("Históricos " + h.Nombre.ToLower() + " exportados a " + Path.GetFileName(dlg.FileName) + ".");
            }
        }
        #endregion

        #region Grupos y editor

        protected override void GrupoDescargarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            UCV_117 c = (UCV_117)uiCorrectora.Modelo;
            string nGF = uiGrupo.Modelo.Facil.Nombre;
            string n = uiGrupo.Modelo.Nombre;
            // The action is chosen by the parent name and the group name together; a group
            // matching no branch only refreshes the menus.
            if (nGF.Equals("Eventos y alarmas") && n.Equals("Eventos"))
                c.refrescarUltimosEventos();
            else if (nGF.Equals("Eventos y alarmas") && n.Equals("Alarmas"))
                c.refrescarUltimasAlarmas();
            else if (nGF.Equals("Históricos") && n.Equals("Diarios"))
                c.leerRegistrosHistoricosDiarios(0, UCV_117.CantidadRegHistDiarios - 1);
            else if (nGF.Equals("Históricos") && n.Equals("Horarios") &&
                MessageBox.Show("Se descargarán los " + UCV_117.CantidadRegHistHorarios + " registros horarios; puede demorar varios minutos. ¿Continuar?",
                    this.AppName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                c.leerRegistrosHistoricosHorarios(0, UCV_117.CantidadRegHistHorarios - 1);
            // Menus are refreshed on every path so they reflect the busy state of any read just
            // started.
            this.syncMenu();
        }

        protected override void GrupoEditarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            UCV_117 c = (UCV_117)this.Modelo;
            string n = uiGrupo.Modelo.Nombre;
            // The base editing runs first for every group; the two calibration groups then also
            // try to open their dialog.
            base.GrupoEditarClicked(uiGrupo, uiCorrectora);
            if (n.Equals("Calibración Temperatura"))
                this.editarCalibracion(c.TemperaturaCongelada, "temperatura", () => new UICalibracionTemperatura(c.CalibracionTemperatura, c));
            else if (n.Equals("Calibración Presión"))
                this.editarCalibracion(c.PresionCongelada, "presión", () => new UICalibracionPresion(c.CalibracionPresion, c));
        }

        /// <summary>
        /// Abre la calibración si su magnitud está congelada; si no, pide congelarla.
        /// </summary>
        protected void editarCalibracion(bool congelada, string magnitud, Func<Form> calibracion)
        {
            // The factory is invoked only when the magnitude is frozen, so no calibration form is
            // built otherwise.
            if (congelada)
                calibracion().ShowDialog(this);
            else
                MessageBox.Show("Antes de editar la calibración de la " + magnitud + " \n" +
                    "debe congelar la " + magnitud + ".", this.Modelo.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Refreshes the current groups on both paths, after the dialog or the message closes.
            this.syncGruposActual();
        }

        protected override void GrupoPaginaSiguienteClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            this.leerPagina(uiGrupo.Modelo, 1);
        }

        protected override void GrupoPaginaAnteriorClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            this.leerPagina(uiGrupo.Modelo, -1);
        }

        /// <summary>
        /// Lee la página siguiente (paso 1) o anterior (paso -1) de eventos o alarmas.
        /// </summary>
        protected void leerPagina(Grupo g, int paso)
        {
            UCV_117 c = (UCV_117)this.Modelo;
            // Paged groups are expected to hold their list as the first variable.
            VariableLista l = (VariableLista)g.Variables[0];
            // With no page shown yet the read starts at page 0 whatever the step; otherwise it
            // moves from the current page. With 5 pages and page 4 shown, +1 gives 5, which is out
            // of range, so nothing is read.
            int pagina = l.estoyEnNingunaPagina ? 0 : l.PaginaActual + paso;
            if (pagina < 0 || pagina >= l.PaginasTotales) return;
            // The list is identified by reference against the model's Eventos and Alarmas lists.
            if (l == c.Eventos)
                c.leerEventos((short)pagina);
            else if (l == c.Alarmas)
                c.leerAlarmas((short)pagina);
        }

        protected override void GrupoEnviarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            UCV_117 c = (UCV_117)uiCorrectora.Modelo;
            string nGF = uiGrupo.Modelo.Facil.Nombre;
            string n = uiGrupo.Modelo.Nombre;
            string error;
            // Invalid chromatography shows the message and then throws, so the exception reaches
            // whatever invoked this handler.
            if (nGF.Equals("Composición de gas") && n.Equals("Cromatografía") && !c.puedeEscribirCromatografia(out error))
            {
                MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new Exception(error);
            }
            // Every group under "Cálculo y Sistema" must pass the pressure and temperature range
            // check; the "Medidor" group must also pass the meter check.
            if (nGF.Equals("Cálculo y Sistema"))
            {
                if (!c.puedeEscribirPresionTemperatura(out error))
                {
                    MessageBox.Show("Valores de Presión y Temperatura fuera de rango:" + error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw new Exception(error);
                }
                if (n.Equals("Medidor") && !c.puedeEscribirMedidor(out error))
                {
                    MessageBox.Show("Valores de Medidor fuera de rango:" + error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw new Exception(error);
                }
            }
        }

        protected override void grupoModificado(Grupo g, Correctora c, bool guardar)
        {
            UCV_117 correctora = (UCV_117)c;
            string error;
            // When the chromatography check fails, saving is cancelled; because of the else, the
            // jumper warning below is never shown in that case.
            if (g.Facil.Nombre.Equals("Composición de gas") && g.Nombre.Equals("Cromatografía") && !correctora.puedeEscribirCromatografia(out error))
            {
                MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                guardar = false;
            }
            else if (guardar && g.Facil.Nombre.Equals("Cálculo y Sistema") && g.Nombre.Equals("Medidor"))
            {
                string aviso = "ATENCIÓN!!!\n";
                // The jumper text depends on the pulse input type; for any other type the warning
                // holds only the heading and the closing phrase.
                if (correctora.EntradaPulsos == UCV_117.TipoEntradaPulsos.BajaFrecuencia)
                    aviso += "Debe colocar el jumper J16";
                else if (correctora.EntradaPulsos == UCV_117.TipoEntradaPulsos.AltaFrecuencia)
                    aviso += "Debe retirar el jumper J16";
                aviso += ", para el correcto \nfuncionamiento del contador de pulsos.\n";
                MessageBox.Show(aviso, correctora.Nombre, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Each limited simple variable with a value is range-checked; the first one out of
            // range shows its error, cancels saving and stops the loop.
            foreach (Variable v in g.Variables)
            {
                VariableSimple vs = v as VariableSimple;
                if (vs != null && vs.DatoLimitado && vs.Dato != null && !vs.valorEnRango(vs.Dato.ToString()))
                {
                    Utilidades.MostrarErrorRango(vs, vs.Nombre);
                    guardar = false;
                    break;
                }
            }
            // The base is always called, with guardar possibly cleared by the checks above.
            base.grupoModificado(g, c, guardar);
        }

        protected override void editandoVarible(UIVariableSimple v, UICorrectora c)
        {
            VariableSimple vSimple = (VariableSimple)v.Modelo;
            // A variable with no value yet is not edited.
            if (vSimple.Dato == null) return;
            VariableSimple variablePassword = this.Modelo.variableSimple("Cálculo y Sistema", "Contraseña", "Contraseña");
            bool cambio = false;

            if (vSimple.Facil.Nombre.Equals("Display") && vSimple.Grupo.Nombre.Equals("Variables"))
            {
                // Display variables are toggled in place without a dialog: 0 becomes 1 and any
                // other value becomes 0; the value must be a boxed byte for this cast.
                vSimple.Dato = ((byte)vSimple.Dato == 0) ? (byte)1 : (byte)0;
                cambio = true;
            }
            else if (vSimple.CompareTo(variablePassword) == 0)
            {
                UIEditorPassword edit = new UIEditorPassword(((UCV_117)this.Modelo).Password, 8);
                edit.ShowDialog(this);
                cambio = edit.CambiosAceptados;
                if (cambio)
                    ((UCV_117)this.Modelo).Password = edit.ValorModificado;
            }
            else if (vSimple.Facil.Nombre.Equals("Actuales") && vSimple.Grupo.Nombre.Equals("Totalizados"))
                cambio = this.editarTotalizado(vSimple);
            else
                cambio = this.editarVariable(vSimple);
            // The group is reloaded only when some edit was accepted.
            if (cambio)
                this.recargarGrupoEnEditor(vSimple.Grupo);
        }
        #endregion

        #region Manejadores de la conexión

        /// <summary>
        /// Informa el resultado de una escritura (ACK = 6) y refresca el editor y el árbol.
        /// </summary>
        protected void escrito(byte[] respuesta, string msg)
        {
            // The result code is read from the second byte of the response, so the response must
            // hold at least two bytes.
            this.sincronizado(respuesta[1] == 6 ? msg : "Error: la correctora rechazó la escritura.");
        }

        protected virtual void despuesDeSincronizar(byte numero, byte[] respuesta, Correctora c)
        {
            // Refreshes the editor groups, then the tree, then the menus after the second handler
            // of function 5.
            this.syncGruposActual();
            this.syncGruposEnArbol();
            this.syncMenu();
        }
        #endregion

        #region Configuración

        protected virtual void antesDeLeerConfig(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo configuración...");
        }

        protected virtual void despuesDeLeerConfig(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Configuración sincronizada.");
        }

        protected virtual void antesDeEscribirConfig(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo configuración...");
        }

        protected virtual void despuesDeEscribirConfig(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Configuración guardada.");
        }
        #endregion

        #region Actuales y totalizados

        protected virtual void antesDeLeerActuales(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo actuales...");
        }

        protected virtual void despuesDeLeerActuales(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Actuales sincronizados.");
        }

        protected void despuesDeLeerPresion(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Presión sincronizada.");
        }

        protected void despuesDeLeerTemperatura(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Temperatura sincronizada.");
        }

        protected void antesDeEscribirTotalizados(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo totalizados...");
        }

        protected void despuesDeEscribirTotalizados(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Totalizados guardados.");
        }

        protected virtual void despuesDeResetTotalizados(byte numero, byte[] respuesta, Correctora c)
        {
            // The instantaneous values are read again whatever the answer, so the shown totals
            // match the device.
            this.cambiarEtiquetaEstado(respuesta[1] == 6 ? "Totalizados reseteados." : "Error: la correctora rechazó el reseteo de totalizados.");
            ((UCV_117)c).leerActualesInstantaneos(c.TipoValidacionTrama);
        }
        #endregion

        #region Calibración y congelado

        protected virtual void antesDeLeerCalibTemp(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo calibración de temperatura...");
        }

        protected virtual void despuesDeLeerCalibTemp(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Calibración de temperatura sincronizada.");
        }

        protected virtual void antesDeEscribirCalibTemp(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo calibración de temperatura...");
        }

        protected virtual void despuesDeEscribirCalibTemp(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Calibración de temperatura guardada.");
        }

        protected virtual void antesDeLeerCalibPres(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo calibración de presión...");
        }

        protected virtual void despuesDeLeerCalibPres(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Calibración de presión sincronizada.");
        }

        protected virtual void antesDeEscribirCalibPresion(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo calibración de presión...");
        }

        protected virtual void despuesDeEscribirCalibPresion(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Calibración de presión guardada.");
        }

        protected virtual void antesDeEscribirCalibPres(byte numero, Correctora c)
        {
            // Forwards to antesDeEscribirCalibPresion, so both names produce the same status text.
            this.antesDeEscribirCalibPresion(numero, c);
        }

        protected virtual void despuesDeEscribirCalibPres(byte numero, byte[] respuesta, Correctora c)
        {
            // Forwards to despuesDeEscribirCalibPresion, so the written result is reported the
            // same way.
            this.despuesDeEscribirCalibPresion(numero, respuesta, c);
        }

        protected virtual void antesDeCongelarTemperatura(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Congelando temperatura...");
        }

        protected virtual void despuesDeCongelarTemperatura(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Temperatura congelada.");
        }

        protected virtual void antesDeDescongelarTemperatura(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Descongelando temperatura...");
        }

        protected virtual void despuesDeDescongelarTemperatura(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Temperatura descongelada.");
        }

        protected virtual void antesDeCongelarPresion(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Congelando presión...");
        }

        protected virtual void despuesDeCongelarPresion(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Presión congelada.");
        }

        protected virtual void antesDeDescongelarPresion(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Descongelando presión...");
        }

        protected virtual void despuesDeDescongelarPresion(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Presión descongelada.");
        }
        #endregion

        #region Cromatografía

        protected virtual void antesDeLeerCromatografia(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo cromatografía...");
        }

        protected virtual void despuesDeLeerCromatografia(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Cromatografía sincronizada.");
        }

        protected virtual void antesDeEscribirCromatografia(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo cromatografía...");
        }

        protected virtual void despuesDeEscribirCromatografia(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Cromatografía guardada.");
        }
        #endregion

        #region Puertos, fecha y hora, display y salidas digitales

        protected virtual void antesDeLeerPuertos(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo configuración de puertos...");
        }

        protected virtual void despuesDeLeerPuertos(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Configuración de puertos sincronizada.");
        }

        protected virtual void antesDeEscribirConfigPuertos(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo configuración de puertos...");
        }

        protected virtual void despuesDeEscribirConfigPuertos(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Configuración de puertos guardada.");
        }

        protected virtual void antesDeLeerFechaHora(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo fecha y hora...");
        }

        protected virtual void despuesDeLeerFechaHora(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Fecha y hora sincronizadas.");
        }

        protected virtual void antesDeEscribirFechaHora(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo fecha y hora...");
        }

        protected virtual void despuesDeEscribirFechaHora(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Fecha y hora guardadas.");
        }

        protected virtual void antesDeLeerConfigDisplay(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo configuración del display...");
        }

        protected virtual void despuesDeLeerConfigDisplay(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Configuración del display sincronizada.");
        }

        protected virtual void antesDeEnviarConfigDisplay(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo configuración del display...");
        }

        protected virtual void despuesDeEnviarConfigDisplay(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Configuración del display guardada.");
        }

        protected virtual void antesDeLeerConfigSalidaSTD(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo salida digital de volumen corregido...");
        }

        protected virtual void despuesDeLeerConfigSalidaSTD(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Salida digital de volumen corregido sincronizada.");
        }

        protected virtual void antesDeEscribirConfigSalidaSTD(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo salida digital de volumen corregido...");
        }

        protected virtual void despuesDeEscribirConfigSalidaSTD(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Salida digital de volumen corregido guardada.");
        }

        protected virtual void antesDeLeerConfigSalidaACT(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo salida digital de volumen no corregido...");
        }

        protected virtual void despuesDeLeerConfigSalidaACT(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Salida digital de volumen no corregido sincronizada.");
        }

        protected virtual void antesDeEscribirConfigSalidaACT(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo salida digital de volumen no corregido...");
        }

        protected virtual void despuesDeEscribirConfigSalidaACT(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Salida digital de volumen no corregido guardada.");
        }
        #endregion

        #region Eventos y alarmas

        protected virtual void antesDeLeerEventos(byte numero, Correctora c)
        {
            // Pages are counted from zero in the model and shown from one, so PaginaEventos 0
            // appears as "página 1".
            this.cambiarEtiquetaEstado("Leyendo eventos (página " + (((UCV_117)c).PaginaEventos + 1) + ")...");
        }

        protected virtual void despuesDeLeerEventos(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Eventos sincronizados (página " + (((UCV_117)c).PaginaEventos + 1) + ").");
        }

        protected virtual void antesDeLeerAlarmas(byte numero, Correctora c)
        {
            // Same numbering as for events: PaginaAlarmas 2 is shown as "página 3".
            this.cambiarEtiquetaEstado("Leyendo alarmas (página " + (((UCV_117)c).PaginaAlarmas + 1) + ")...");
        }

        protected virtual void despuesDeLeerAlarmas(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Alarmas sincronizadas (página " + (((UCV_117)c).PaginaAlarmas + 1) + ").");
        }

        protected virtual void antesDeLeerConfiguracionAlarmas(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo configuración de alarmas...");
        }

        protected virtual void despuesDeLeerConfiguracionAlarmas(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Configuración de alarmas sincronizada.");
        }

        protected virtual void antesDeEscribirConfiguracionAlarmas(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Escribiendo configuración de alarmas...");
        }

        protected virtual void despuesDeEscribirConfiguracionAlarmas(byte numero, byte[] respuesta, Correctora c)
        {
            this.escrito(respuesta, "Configuración de alarmas guardada.");
        }
        #endregion

        #region Históricos

        protected void antesDeLeerPunterosHistoricos(byte numero, Correctora c)
        {
            this.cambiarEtiquetaEstado("Leyendo punteros de históricos...");
        }

        protected void despuesDeLeerPunterosHistoricos(byte numero, byte[] respuesta, Correctora c)
        {
            this.sincronizado("Punteros de históricos sincronizados.");
        }

        protected virtual void antesDeLeerUnRegistroHistoricoDiarios(byte numero, Correctora c)
        {
            // The status text uses the model's last daily record pointer as the first record of
            // the block.
            this.leyendoHistorico("diario", ((UCV_117)c).regHistoricoDiarioUltimo, 1);
        }

        protected virtual void antesDeLeerCuatroRegistroHistoricoDiarios(byte numero, Correctora c)
        {
            this.leyendoHistorico("diario", ((UCV_117)c).regHistoricoDiarioUltimo, 4);
        }

        protected virtual void antesDeLeerDoceRegistroHistoricoDiarios(byte numero, Correctora c)
        {
            this.leyendoHistorico("diario", ((UCV_117)c).regHistoricoDiarioUltimo, 12);
        }

        protected virtual void antesDeLeerUnRegistroHistoricoHorarios(byte numero, Correctora c)
        {
            this.leyendoHistorico("horario", ((UCV_117)c).regHistoricoHorarioUltimo, 1);
        }

        protected virtual void antesDeLeerCuatroRegistroHistoricoHorarios(byte numero, Correctora c)
        {
            this.leyendoHistorico("horario", ((UCV_117)c).regHistoricoHorarioUltimo, 4);
        }

        protected virtual void antesDeLeerDoceRegistroHistoricoHorarios(byte numero, Correctora c)
        {
            this.leyendoHistorico("horario", ((UCV_117)c).regHistoricoHorarioUltimo, 12);
        }

        private void leyendoHistorico(string tipo, int desde, int cantidad)
        {
            // The last record shown is desde + cantidad - 1; for desde 10 and a block of 4 the
            // text reads "registros 10 a 13".
            this.cambiarEtiquetaEstado("Leyendo histórico " + tipo + ": registros " + desde + " a " + (desde + cantidad - 1) + "...");
        }

        protected virtual void onProgressHistHorario(int elapsed, int total)
        {
            // Hourly and daily downloads share the same progress display, given the elapsed count
            // and the total.
            this.mostrarProgreso(elapsed, total);
        }

        protected virtual void onProgressHistDiario(int elapsed, int total)
        {
            this.mostrarProgreso(elapsed, total);
        }

        #endregion
    }
}
