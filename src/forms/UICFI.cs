/*
 * Specializes the generic correctora window for CFI flow computers. It wires the history-download
 * events and registers status texts for each protocol function these models share. It also hides
 * the menus these devices lack and builds the calibration menu from a list of freezable magnitudes
 * that subclasses fill through crearMagnitudes and agregarMagnitud. On each menu sync it finds the
 * frozen magnitude, which enables calibration and verification and greys out every other
 * magnitude. Download and page buttons of the event and alarm groups become paged reads of the
 * model, and the date-time group and password variable get their own editors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Ventana base de los computadores de caudal CFI (CFI-117 y CFI-103): comparten los números de función
    /// de sesión, configuración, eventos, alarmas, históricos, congelamiento y calibración. Cada ventana crea
    /// su modelo, agrega los mensajes de sus funciones propias y declara sus magnitudes calibrables.
    /// </summary>
    public class UICFI : UICorrectora
    {
        /// <summary>
        /// Magnitud que se congela para calibrarla o verificarla (Verificar null: no se verifica).
        /// </summary>
        protected class Magnitud
        {
            public ToolStripMenuItem Menu;
            public string Nombre;
            /// <summary>
            /// Queried on every menu sync and every click, so it has to report the model's current
            /// frozen state.
            /// </summary>
            public Func<bool> Congelada;
            /// <summary>
            /// The menu click picks Congelar or Descongelar according to Congelada; Calibrar runs
            /// from the start-calibration menu; a null Verificar disables the verify menu.
            /// </summary>
            public Action Congelar, Descongelar, Calibrar, Verificar;
        }

        /// <summary>
        /// Filled by crearMagnitudes while the calibration menu is built; Find returns the first
        /// frozen entry in this order.
        /// </summary>
        private List<Magnitud> magnitudes = new List<Magnitud>();

        public UICFI(string puerto, string password, bool trabajarSinConexion)
            : base(puerto, password, trabajarSinConexion)
        {
        }

        #region Manejadores de la correctora

        /// <summary>
        /// Base handlers come first, then the download events of the auditable model; the cast
        /// throws if the model does not implement ICorrectoraAuditable.
        /// </summary>
        protected override void crearHandlers()
        {
            base.crearHandlers();
            ICorrectoraAuditable c = (ICorrectoraAuditable)this.Modelo;
            c.OnInicioDescarga += new Correctora.EventoDeHistorico(this.onInicioDescarga);
            c.OnFinDescargaHistorico += new Correctora.EventoDeHistorico(this.onFinalDescarga);
            c.OnCancelarDescargaHistorico += new Correctora.EventoDeHistorico(this.onDescargaCancelada);
            // Each call gives a read function and a write function; a write of 0 registers read
            // texts only, so "actuales" gets texts for function 6 alone.
            this.mensajes("configuración", 3, 2);
            this.mensajes("fecha y hora", 15, 14);
            this.mensajes("cromatografía", 5, 4);
            this.mensajes("actuales", 6, 0);
            this.mensajes("temperatura", 7, 0);
            this.mensajes("presión", 8, 0);
            this.mensajes("punteros de históricos", 9, 0);
            this.mensajes("puerto esclavo", 13, 12);
            this.mensajes("calibración de temperatura", 17, 16);
            this.mensajes("calibración de presión", 19, 18);
            this.mensajes("eventos", 41, 0);
            this.mensajes("alarmas", 44, 0);
            // Freeze and unfreeze functions 20 to 23 are not read/write pairs, so they get
            // explicit texts through the other overload.
            this.mensajes(20, "Congelando temperatura...", "Temperatura congelada.");
            this.mensajes(21, "Descongelando temperatura...", "Temperatura descongelada.");
            this.mensajes(22, "Congelando presión...", "Presión congelada.");
            this.mensajes(23, "Descongelando presión...", "Presión descongelada.");
        }

        /// <summary>
        /// Mensajes de estado de la lectura y la escritura (0: no tiene) de un grupo de variables.
        /// </summary>
        protected void mensajes(string que, byte lectura, byte escritura)
        {
            // For que = "presión" this shows "Leyendo presión..." before sending and "Lectura de
            // presión terminada." after the reply.
            this.mensajes(lectura, "Leyendo " + que + "...", "Lectura de " + que + " terminada.");
            if (escritura != 0)
                this.mensajes(escritura, "Escribiendo " + que + "...", "Escritura de " + que + " terminada.");
        }

        /// <summary>
        /// Muestra antes al enviar la función y despues al recibir su respuesta; luego refresca editor, árbol y menú.
        /// </summary>
        protected void mensajes(byte funcion, string antes, string despues)
        {
            // The lambdas capture antes and despues, so each function number keeps its own texts;
            // the handler arguments are ignored.
            this.Modelo.agregarAntesDeEjecFuncion(funcion, (n, c) => this.cambiarEtiquetaEstado(antes));
            this.Modelo.agregarDespuesDeEjecFuncion(funcion, (n, r, c) => this.sincronizado(despues));
        }
        #endregion

        #region Menús

        protected override void InitMyComponent()
        {
            base.InitMyComponent();
            // los CFI no tienen totalizados ni menú de históricos
            this.MenuActuales.Visible = false;
            this.menuHistoricos.Visible = false;
            // Visible only if the reports menu already has items here, so a model without reports
            // shows no empty menu.
            this.menuReportes.Visible = this.menuReportes.DropDownItems.Count > 0;
        }

        protected override void crearMenuCalibracion()
        {
            base.crearMenuCalibracion();
            this.crearMagnitudes();
            foreach (Magnitud m in this.magnitudes)
            {
                // The local copy pins the magnitude each click handler acts on; the click toggles
                // between unfreezing a frozen magnitude and freezing it otherwise.
                Magnitud magnitud = m;
                m.Menu.Click += (s, e) => { if (magnitud.Congelada()) magnitud.Descongelar(); else magnitud.Congelar(); };
            }
        }

        /// <summary>
        /// Cada ventana agrega aquí sus magnitudes con agregarMagnitud.
        /// </summary>
        protected virtual void crearMagnitudes()
        {
        }

        /// <summary>
        /// Pass null for verificar when the magnitude has no verification step; calibrar is called
        /// when its magnitude is frozen and calibration is started.
        /// </summary>
        protected void agregarMagnitud(ToolStripMenuItem menu, string nombre, Func<bool> congelada, Action congelar, Action descongelar,
            Action calibrar, Action verificar)
        {
            this.magnitudes.Add(new Magnitud { Menu = menu, Nombre = nombre, Congelada = congelada, Congelar = congelar,
                Descongelar = descongelar, Calibrar = calibrar, Verificar = verificar });
        }

        protected override void _syncMenu()
        {
            base._syncMenu();
            // Calibration and reports are usable only with a logged-in user and no function in
            // progress.
            bool libre = this.Modelo.HayUsuarioLogueado && !this.Modelo.Ocupada;
            this.menuCalibracion.Enabled = libre;
            this.menuReportes.Enabled = libre;

            // se calibra de a una magnitud: congelada una, las demás no se pueden congelar
            Magnitud congelada = this.magnitudes.Find(m => m.Congelada());
            // Example: with Presión frozen its item reads "Presión congelada", checked and
            // enabled, while "Congelar Temperatura" is unchecked and disabled; with none frozen
            // every item is enabled.
            foreach (Magnitud m in this.magnitudes)
            {
                m.Menu.Checked = (m == congelada);
                m.Menu.Text = m.Menu.Checked ? m.Nombre + " congelada" : "Congelar " + m.Nombre;
                m.Menu.Enabled = (congelada == null || m == congelada);
            }
            // Calibrating needs a frozen magnitude; verifying also needs that magnitude to have a
            // Verificar action.
            this.menuIniciarCalibracion.Enabled = (congelada != null);
            this.menuVerificarCalibracion.Enabled = (congelada != null && congelada.Verificar != null);
            this.syncForm();
        }

        protected override void menuIniciarCalibracionClick(object sender, EventArgs e)
        {
            // The frozen magnitude is looked up again at click time rather than taken from the
            // menu state; the current groups and menu are refreshed afterwards.
            Magnitud congelada = this.magnitudes.Find(m => m.Congelada());
            if (congelada != null)
                congelada.Calibrar();
            this.syncGruposActual();
            this.syncMenu();
        }

        protected override void menuVerificarCalibracionClick(object sender, EventArgs e)
        {
            Magnitud congelada = this.magnitudes.Find(m => m.Congelada());
            if (congelada != null && congelada.Verificar != null)
                congelada.Verificar();
            this.syncMenu();
        }
        #endregion

        #region Grupos

        protected override void GrupoDescargarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            Grupo g = uiGrupo.Modelo;
            // Dispatches on the parent (Facil) and group names. Event and alarm groups start at
            // page 0, while daily and hourly histories read records 0 to count − 1 using the
            // CFI_117 counts. Any other group does nothing.
            if (g.Facil.Nombre.Equals("Eventos y alarmas"))
                this.leerPagina(g, 0);
            else if (g.Facil.Nombre.Equals("Históricos") && g.Nombre.Equals("Diarios"))
                this.Modelo.leerRegistrosHistoricosDiarios(0, CFI_117.CantidadRegHistDiarios - 1);
            else if (g.Facil.Nombre.Equals("Históricos") && g.Nombre.Equals("Horarios"))
                this.Modelo.leerRegistrosHistoricosHorarios(0, CFI_117.CantidadRegHistHorarios - 1);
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
        /// Lee la página de eventos o alarmas actual (paso 0), la siguiente (1, más antigua) o la anterior (-1).
        /// </summary>
        private void leerPagina(Grupo g, int paso)
        {
            bool eventos = g.Nombre.Equals("Eventos");
            if (!eventos && !g.Nombre.Equals("Alarmas")) return;
            // The group's first variable is taken as the paged list.
            VariableLista l = (VariableLista)g.Variables[0];
            // With no current page the read starts at 0 whatever paso is; otherwise on page 2,
            // paso 1 reads page 3 and paso -1 reads page 1.
            int pagina = l.estoyEnNingunaPagina ? 0 : l.PaginaActual + paso;
            // Pages below 0 or at PaginasTotales and beyond are ignored, so the next and previous
            // buttons do nothing at the ends.
            if (pagina < 0 || pagina >= l.PaginasTotales) return;
            ICorrectoraAuditable c = (ICorrectoraAuditable)this.Modelo;
            if (eventos)
                c.leerEventos((short)pagina);
            else
                c.leerAlarmas((short)pagina);
        }

        protected override UIGrupoDeSimples crearGrupoDeSimples(Grupo g)
        {
            // Only the "Fecha y hora" group under "Calendario" gets the dedicated date-time
            // editor.
            if (g.Facil.Nombre.Equals("Calendario") && g.Nombre.Equals("Fecha y hora"))
                return new UIGrupoFechaHora(g, this);
            return base.crearGrupoDeSimples(g);
        }

        /// <summary>
        /// Edición de una variable: la contraseña con el editor de contraseñas, el resto con editarVariable.
        /// </summary>
        protected override void editandoVarible(UIVariableSimple v, UICorrectora c)
        {
            VariableSimple vs = (VariableSimple)v.Modelo;
            // A variable without data is not edited.
            if (vs.Dato == null) return;
            if (vs.Grupo.Nombre.Equals("Contraseña"))
            {
                // The editor starts from the current password; the value is written back only when
                // the dialog reports accepted changes.
                UIEditorPassword edit = new UIEditorPassword((string)vs.Dato, 8);
                edit.ShowDialog(this);
                if (edit.CambiosAceptados)
                    vs.Dato = edit.ValorModificado;
            }
            else
                this.editarVariable(vs);
            // Reloaded in both branches so the editor shows the new value.
            this.recargarGrupoEnEditor(vs.Grupo);
        }
        #endregion
    }
}
