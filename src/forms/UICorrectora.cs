/*
 * Builds the main window that all meter windows share: a tree of facilities and their groups on
 * the left, a grid that edits the selected group's variables on the right, a main menu and a
 * status bar with a progress bar. The constructor must call crearCorrectora before
 * InitMyComponent, because building the tree and menus reads Modelo; it then either loads an
 * offline configuration or connects and sends the password. Tree selection drives the editor: a
 * selection change goes through arbol_BeforeSelect, which may send pending edits, and then through
 * nodoSeleccionado, which rebuilds the grid from the group's UIGrupo. uiGrupos, nodosGrupo,
 * grupoEnEditor and grupoEditado are the shared state that ties the tree, the editor and the
 * groups together. Methods that can be called from port-response threads first pass through
 * enOtroHilo, which re-queues them on the window's thread. The many empty virtual methods are
 * extension points that derived windows fill in with their own menus, models and handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.forms.Custom;
using Correctoras.src.forms.UIUCV;
using Correctoras.Properties;

namespace Correctoras.src.forms
{
    /// <summary>
    /// Ventana principal base de todas las correctoras: árbol de facilidades y grupos a la izquierda,
    /// editor de variables a la derecha, menú principal y barra de estado.
    /// Las ventanas de cada equipo crean su modelo en crearCorrectora y registran sus manejadores.
    /// </summary>
    public class UICorrectora : Form
    {
        #region variables de Miembro

        /// <summary>
        /// The meter model the window shows, set by crearCorrectora. Most members dereference it
        /// without a null check, so it must exist before InitMyComponent runs.
        /// </summary>
        protected Correctora modelo;
        /// <summary>
        /// Port name passed to Modelo.conectar and shown in the window title by syncForm.
        /// </summary>
        protected string puerto;
        /// <summary>
        /// Sent to the meter by enviarPassword when logging in.
        /// </summary>
        protected string password;

        /// <summary>
        /// Root node is tagged with the model, its children with each Facilidad, and their children
        /// with each non-internal Grupo.
        /// </summary>
        protected TreeView arbol;
        protected ImageList listaIconos;
        /// <summary>
        /// Shares the editor panel with GridEditoresDeVariables; iniciarEditorDeVariables keeps
        /// exactly one of the two visible.
        /// </summary>
        protected DataGridView GridAsociacionAlarmas;
        /// <summary>
        /// Set by nodoSeleccionado when the selected list group's first variable is a historic
        /// according to the model; null for every other selection.
        /// </summary>
        protected VariableLista historicoSeleccionado;

        protected MenuStrip barraMenu;
        protected ToolStripStatusLabel etiquetaEstado;
        protected ToolStripProgressBar barraProgreso;

        /// <summary>
        /// Protected so derived windows can fill the submenus; MenuPrincipal enables or disables
        /// them from the connection state.
        /// </summary>
        protected ToolStripMenuItem MenuArchivo;
        protected ToolStripMenuItem menuConectar, menuDesconectar, menuLogin, menuDescargarConfiguracion, menuEnviarConfiguracion;
        protected ToolStripMenuItem MenuActuales, menuTotalizado, menuHistoricos;
        protected ToolStripMenuItem MenuCalibracion, menuCalibracion, menuTemperaturaCongelada, menuPresionCongelada,
            menuIniciarCalibracion, menuVerificarCalibracion;
        protected ToolStripMenuItem menuReportes, MenuTests, MenuAyuda;

        /// <summary>
        /// One UIGrupo per group of every facility, internal groups included; uiGrupo searches it
        /// by model.
        /// </summary>
        private List<UIGrupo> uiGrupos = new List<UIGrupo>();
        /// <summary>
        /// Holds only non-internal groups, since only those have a tree node; syncGruposEnArbol and
        /// SeleccionarGrupo rely on it.
        /// </summary>
        private Dictionary<Grupo, TreeNode> nodosGrupo = new Dictionary<Grupo, TreeNode>();
        /// <summary>
        /// UIGrupo whose columns and rows are currently in the editor grid; null after
        /// limpiarEditor.
        /// </summary>
        private UIGrupo grupoEnEditor;
        /// <summary>
        /// Set by editarFila, then read and cleared by arbol_BeforeSelect, so leaving the node
        /// offers to send the changes only once.
        /// </summary>
        private Grupo grupoEditado;         // grupo editado por el usuario desde que se lo eligió en el árbol

        /// <summary>
        /// Two filter entries: XML configuration files first, all files second.
        /// </summary>
        private const string FiltroConfiguracion = "Configuración (*.xml)|*.xml|Todos los archivos (*.*)|*.*";

        #endregion

        #region manejadores de eventos publicos
        /// <summary>
        /// Raised for each painted cell whose row Tag holds a Variable, so a subscriber can draw
        /// that cell itself.
        /// </summary>
        public event DibujadorVariable OnDrawingVariable;
        #endregion

        #region Constructores

        /// <summary>
        /// Constructor para el diseñador de las ventanas derivadas.
        /// </summary>
        public UICorrectora()
        {
        }

        /// <summary>
        /// Steps run in a fixed order: model, then controls, then window handle, then either
        /// offline load or connection, and finally menus and title.
        /// </summary>
        public UICorrectora(string puerto, string password, bool trabajarSinConexion)
        {
            this.puerto = puerto;
            this.password = password;
            // Must run first: InitMyComponent builds the tree and the menus from Modelo.
            this.crearCorrectora(trabajarSinConexion);
            this.InitMyComponent();
            // Without a handle, InvokeRequired is false on every thread, so enOtroHilo would let
            // port threads touch controls directly.
            if (!this.IsHandleCreated)
                this.CreateHandle(); // para que las respuestas del puerto se puedan pasar a este hilo

            if (trabajarSinConexion)
            {
                // Offline: the initial configuration is loaded and the tree marks any groups it
                // left modified.
                this.cargarConfiguracionInicial();
                this.syncGruposEnArbol();
                this.cambiarEtiquetaEstado("Trabajando sin conexión.");
            }
            else
            {
                // conectar reports its own failures and does not throw, so Conectada decides
                // whether the password is sent.
                this.conectar();
                if (this.Modelo.Conectada)
                    this.enviarPassword();
            }
            // Menus and title are refreshed once the outcome of loading or connecting is known.
            this.syncMenu();
            this.syncForm();
        }
        #endregion

        #region Propiedades

        /// <summary>
        /// The setter is protected so a derived window can assign the model from crearCorrectora.
        /// </summary>
        public Correctora Modelo
        {
            get { return this.modelo; }
            protected set { this.modelo = value; }
        }

        /// <summary>
        /// Verdadero si el usuario salió de la aplicación (no sólo de esta ventana).
        /// </summary>
        public bool ForceExit { get; private set; }

        /// <summary>
        /// Its columns and rows are rebuilt by the selected group's UIGrupo each time a group is
        /// loaded.
        /// </summary>
        public DataGridView GridEditoresDeVariables { get; private set; }

        #endregion

        #region Construcción de la ventana

        /// <summary>
        /// Builds every control in code; derived windows can override it but must still create the
        /// fields the rest of the class uses.
        /// </summary>
        protected virtual void InitMyComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new Size(900, 600);
            this.StartPosition = FormStartPosition.CenterScreen;

            this.listaIconos = new ImageList();
            this.listaIconos.ColorDepth = ColorDepth.Depth32Bit;
            this.listaIconos.ImageSize = new Size(16, 16);
            // Icons are added before the tree is built; asignarIconos attaches the list afterward,
            // and facility nodes look up their icon by name.
            this.CrearListaIconos();

            this.arbol = new TreeView();
            this.arbol.Dock = DockStyle.Fill;
            // Keeps the selected group highlighted while focus is in the editor grid.
            this.arbol.HideSelection = false;
            this.arbol.BeforeSelect += new TreeViewCancelEventHandler(arbol_BeforeSelect);
            this.arbol.AfterSelect += new TreeViewEventHandler(arbol_AfterSelect);
            // A right click also selects the node, so it runs the same Before/AfterSelect flow as
            // a left click.
            this.arbol.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) this.arbol.SelectedNode = e.Node; };

            this.GridEditoresDeVariables = nuevaGrilla();
            // Double-clicking a header gives row -1, which editarFila ignores.
            this.GridEditoresDeVariables.CellDoubleClick += (s, e) => this.editarFila(e.RowIndex);
            this.GridEditoresDeVariables.CellPainting += new DataGridViewCellPaintingEventHandler(GridEditoresDeVariables_CellPainting);

            this.GridAsociacionAlarmas = nuevaGrilla();
            this.GridAsociacionAlarmas.Visible = false;
            // Overrides the read-only default from nuevaGrilla so the checkboxes and the comment
            // can be edited.
            this.GridAsociacionAlarmas.ReadOnly = false;
            // Only the columns added below are shown; each binds to the data source through its
            // DataPropertyName.
            this.GridAsociacionAlarmas.AutoGenerateColumns = false;
            this.GridAsociacionAlarmas.ColumnHeadersVisible = true;
            this.GridAsociacionAlarmas.Columns.Add(columnaTexto("Canal", "Canal", true));
            // i runs from 1 to 5, giving columns named "Contacto1" to "Contacto5" with headers
            // "Contacto 1" to "Contacto 5".
            for (int i = 1; i <= 5; i++)
            {
                CusDataGridViewCheckBoxColumn col = new CusDataGridViewCheckBoxColumn();
                col.Name = col.DataPropertyName = "Contacto" + i;
                col.HeaderText = "Contacto " + i;
                this.GridAsociacionAlarmas.Columns.Add(col);
            }
            this.GridAsociacionAlarmas.Columns.Add(columnaTexto("Comentario", "Comentario", false));

            // Sized to the client area first, so the 260-pixel splitter distance is applied
            // against the 900-pixel width rather than the control's default size; the fixed Panel1
            // keeps the tree width when the window is resized.
            SplitContainer split = new SplitContainer();
            split.Size = this.ClientSize;
            split.Dock = DockStyle.Fill;
            split.FixedPanel = FixedPanel.Panel1;
            split.SplitterDistance = 260;
            split.Panel1.Controls.Add(this.arbol);
            split.Panel2.Controls.Add(this.GridEditoresDeVariables);
            // Both grids are docked to fill Panel2; only their visibility decides which one is
            // seen.
            split.Panel2.Controls.Add(this.GridAsociacionAlarmas);

            StatusStrip barraEstado = new StatusStrip();
            this.etiquetaEstado = new ToolStripStatusLabel();
            // Spring makes the label take the strip's free width, which keeps the progress bar at
            // the right edge.
            this.etiquetaEstado.Spring = true;
            this.etiquetaEstado.TextAlign = ContentAlignment.MiddleLeft;
            this.barraProgreso = new ToolStripProgressBar();
            this.barraProgreso.Visible = false;
            barraEstado.Items.AddRange(new ToolStripItem[] { this.etiquetaEstado, this.barraProgreso });

            this.barraMenu = new MenuStrip();
            this.crearMenus();

            // The fill control is added first and the bars after it, so the menu and status strip
            // claim their edges before the split container fills the remaining space.
            this.Controls.Add(split);
            this.Controls.Add(barraEstado);
            this.Controls.Add(this.barraMenu);
            this.MainMenuStrip = this.barraMenu;

            // Needs both arbol and Modelo, which is why it comes after every control has been
            // created.
            this.construirArbol();
            this.asignarIconos();
            this.Text = this.AppName();
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Builds the top-level bar and then calls the virtual builders, which add items to the
        /// submenus already placed on it.
        /// </summary>
        private void crearMenus()
        {
            // Salir calls Close(true), so ForceExit tells the caller the whole application is
            // closing, not just this window.
            this.MenuArchivo = nuevoMenu("&Archivo", new ToolStripMenuItem("&Abrir configuración...", null, menuAbrirConfiguracionClick),
                new ToolStripMenuItem("&Guardar configuración...", null, menuGuardarConfiguracionClick),
                new ToolStripSeparator(), new ToolStripMenuItem("&Salir", null, (s, e) => this.Close(true)));

            // Connecting and disconnecting change which items are valid, so each click resyncs the
            // menu.
            this.menuConectar = new ToolStripMenuItem("&Conectar", null, (s, e) => { this.conectar(); this.syncMenu(); });
            this.menuDesconectar = new ToolStripMenuItem("&Desconectar", null, (s, e) => { this.desconectar(); this.syncMenu(); });
            this.menuLogin = new ToolStripMenuItem("&Iniciar sesión", null, (s, e) => this.enviarPassword());
            this.menuDescargarConfiguracion = new ToolStripMenuItem("Descargar &configuración", null, (s, e) => this.descargarConfiguracion());
            this.menuEnviarConfiguracion = new ToolStripMenuItem("&Enviar configuración", null, (s, e) => this.enviarConfiguracion());
            ToolStripMenuItem menuEquipo = nuevoMenu("&Equipo", this.menuConectar, this.menuDesconectar, new ToolStripSeparator(), this.menuLogin,
                new ToolStripSeparator(), this.menuDescargarConfiguracion, this.menuEnviarConfiguracion);

            this.menuTotalizado = nuevoMenu("&Totalizados");
            this.MenuActuales = nuevoMenu("A&ctuales", this.menuTotalizado);
            this.menuHistoricos = nuevoMenu("&Históricos");

            this.menuTemperaturaCongelada = new ToolStripMenuItem("Congelar Temperatura");
            this.menuPresionCongelada = new ToolStripMenuItem("Congelar Presión");
            // The lambdas call the virtual click methods, so a derived override is the one that
            // runs.
            this.menuIniciarCalibracion = new ToolStripMenuItem("&Iniciar calibración", null, (s, e) => this.menuIniciarCalibracionClick(s, e));
            this.menuVerificarCalibracion = new ToolStripMenuItem("&Verificar calibración", null, (s, e) => this.menuVerificarCalibracionClick(s, e));
            this.menuCalibracion = nuevoMenu("Ca&librar");
            // "Calibración" holds the "Calibrar" submenu, whose items are added by
            // crearMenuCalibracion.
            this.MenuCalibracion = nuevoMenu("Ca&libración", this.menuCalibracion);

            this.menuReportes = nuevoMenu("&Reportes");
            this.MenuTests = nuevoMenu("&Tests");
            // The About text reads the model name and version when it is clicked, not when the
            // menu is built.
            this.MenuAyuda = nuevoMenu("Ay&uda", new ToolStripMenuItem("&Acerca de...", null, (s, e) =>
                MessageBox.Show(this.AppName() + "\n" + this.Modelo.Nombre + "\nVersión " + Utilidades.GetVersion(),
                    "Acerca de", MessageBoxButtons.OK, MessageBoxIcon.Information)));

            this.barraMenu.Items.AddRange(new ToolStripItem[] { this.MenuArchivo, menuEquipo, this.MenuActuales,
                this.menuHistoricos, this.MenuCalibracion, this.menuReportes, this.MenuTests, this.MenuAyuda });

            // These run after the bar is populated, so overrides can add items to menuCalibracion,
            // menuTotalizado, menuHistoricos, menuReportes and MenuTests.
            this.crearMenuCalibracion();
            this.crearMenuTotalizados();
            this.crearMenuHistoricos();
            this.crearMenuReportes();
            this.CrearTestsMenu();
        }

        /// <summary>
        /// With no items it returns an empty drop-down, which derived windows fill later.
        /// </summary>
        private static ToolStripMenuItem nuevoMenu(string texto, params ToolStripItem[] items)
        {
            ToolStripMenuItem mi = new ToolStripMenuItem(texto);
            mi.DropDownItems.AddRange(items);
            return mi;
        }

        /// <summary>
        /// Shared defaults for both grids: read-only, single full-row selection, no row headers and
        /// no user-added or deleted rows.
        /// </summary>
        private static DataGridView nuevaGrilla()
        {
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersVisible = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.BackgroundColor = SystemColors.Window;
            return grid;
        }

        /// <summary>
        /// Name and DataPropertyName are the same string, so a column binds to the property that
        /// shares its name.
        /// </summary>
        private static DataGridViewTextBoxColumn columnaTexto(string nombre, string titulo, bool soloLectura)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = col.DataPropertyName = nombre;
            col.HeaderText = titulo;
            col.ReadOnly = soloLectura;
            return col;
        }

        /// <summary>
        /// Crea el UIGrupo de cada grupo del modelo (los no internos agregan su nodo al árbol).
        /// </summary>
        private void construirArbol()
        {
            this.arbol.Nodes.Clear();
            this.uiGrupos.Clear();
            this.nodosGrupo.Clear();
            TreeNode raiz = this.raizArbol();
            foreach (Facilidad f in this.Modelo.Facilidades)
            {
                foreach (Grupo g in f.Grupos)
                {
                    UIGrupo ui;
                    // List groups get edit, page and cancel events; groups of simple variables
                    // report value edits; both kinds report download and send.
                    if (g.Tipo == Grupo.TipoGrupo.VariableLista)
                    {
                        UIGrupoDeLista l = this.crearGrupoDeLista(g);
                        l.OnEditar += GrupoEditarClicked;
                        l.OnPaginaSiguiente += GrupoPaginaSiguienteClicked;
                        l.OnPaginaAnterior += GrupoPaginaAnteriorClicked;
                        l.OnCancelar += GrupoCancelarClicked;
                        ui = l;
                    }
                    else
                    {
                        UIGrupoDeSimples s = this.crearGrupoDeSimples(g);
                        s.onGrupoEditado += GrupoEditado;
                        ui = s;
                    }
                    ui.OnDescargar += GrupoDescargarClicked;
                    ui.OnEnviar += GrupoEnviarClicked;
                    this.uiGrupos.Add(ui);

                    if (!g.Interno)
                    {
                        TreeNode padre = this.nodoArbol(f);
                        // The group's node is taken as the last child under its facility node, so
                        // this lookup must run right after the UIGrupo for g has been created.
                        TreeNode nodo = padre.Nodes[padre.Nodes.Count - 1];
                        nodo.Tag = g;
                        this.nodosGrupo[g] = nodo;
                    }
                }
            }
            // Expanding the root makes the facilities visible; their groups stay collapsed.
            raiz.Expand();
        }
        #endregion

        #region Árbol

        /// <summary>
        /// Creates the root on first use, tagged with the model and named after it; afterwards it
        /// returns the existing first node.
        /// </summary>
        public TreeNode raizArbol()
        {
            if (this.arbol.Nodes.Count == 0)
            {
                TreeNode raiz = new TreeNode(this.Modelo.Nombre);
                raiz.Tag = this.Modelo;
                this.arbol.Nodes.Add(raiz);
            }
            return this.arbol.Nodes[0];
        }

        /// <summary>
        /// Finds a facility's node by comparing Tag references and appends a new one if none
        /// exists. The image key is the facility name, so a node shows an icon only if listaIconos
        /// has one under that exact name.
        /// </summary>
        public TreeNode nodoArbol(Facilidad f)
        {
            TreeNode raiz = this.raizArbol();
            foreach (TreeNode n in raiz.Nodes)
            {
                if (n.Tag == f)
                    return n;
            }
            TreeNode nodo = new TreeNode(f.Nombre);
            nodo.Tag = f;
            nodo.ImageKey = nodo.SelectedImageKey = f.Nombre;
            raiz.Nodes.Add(nodo);
            return nodo;
        }

        /// <summary>
        /// Returns the first UIGrupo whose model is g, or null if none matches.
        /// </summary>
        protected UIGrupo uiGrupo(Grupo g)
        {
            return this.uiGrupos.Find(ui => ui.Modelo == g);
        }

        /// <summary>
        /// Selecciona el grupo en el árbol y lo carga en el editor.
        /// </summary>
        protected void SeleccionarGrupo(Grupo g)
        {
            TreeNode nodo;
            if (this.nodosGrupo.TryGetValue(g, out nodo) && this.arbol.SelectedNode != nodo)
                this.arbol.SelectedNode = nodo;
            if (this.grupoEnEditor == null || this.grupoEnEditor.Modelo != g)
                this.cargarGrupoEnEditor(g);
        }

        /// <summary>
        /// Marca en el árbol los grupos (y sus facilidades) con cambios sin enviar.
        /// </summary>
        protected void syncGruposEnArbol()
        {
            // Every UI method below begins this way: when called from another thread, the call is
            // queued on the window's thread and this one returns.
            if (enOtroHilo(this.syncGruposEnArbol)) return;
            // Collects, for each facility node, whether any of its groups is modified. For
            // example, a facility with group A modified and group B unchanged paints A red, B in
            // the default color and the facility red.
            Dictionary<TreeNode, bool> facilidades = new Dictionary<TreeNode, bool>();
            foreach (KeyValuePair<Grupo, TreeNode> par in this.nodosGrupo)
            {
                bool modificado = par.Key.Modificado;
                par.Value.ForeColor = modificado ? Color.Red : Color.Empty;
                bool f;
                // TryGetValue leaves f false for a facility's first group, so the OR starts from
                // false.
                facilidades.TryGetValue(par.Value.Parent, out f);
                facilidades[par.Value.Parent] = f || modificado;
            }
            foreach (KeyValuePair<TreeNode, bool> par in facilidades)
                par.Key.ForeColor = par.Value ? Color.Red : Color.Empty;
        }

        /// <summary>
        /// Runs before the selection moves. It takes and clears grupoEditado, asks to send only
        /// when a user is logged in and the group has a write function, and never cancels the move.
        /// </summary>
        private void arbol_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            Grupo g = this.grupoEditado;
            this.grupoEditado = null;
            if (g == null || !g.Modificado) return;
            bool guardar = false;
            if (this.Modelo.HayUsuarioLogueado && g.TengoFuncEscritura)
                guardar = MessageBox.Show("¿Desea enviar al equipo los cambios de \"" + g.Nombre + "\"?", this.AppName(),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            // Called even when not sending, so the tree colors are refreshed either way.
            this.grupoModificado(g, this.Modelo, guardar);
        }

        private void arbol_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The Tag can be the model, a Facilidad or a Grupo; nodoSeleccionado decides which.
            this.nodoSeleccionado(e.Node.Tag);
        }
        #endregion

        #region Editor de variables

        /// <summary>
        /// Empties the grid and forgets the loaded group, so editarFila and syncGruposActual do
        /// nothing until another group is loaded.
        /// </summary>
        protected void limpiarEditor()
        {
            if (enOtroHilo(this.limpiarEditor)) return;
            this.GridEditoresDeVariables.Rows.Clear();
            this.GridEditoresDeVariables.Columns.Clear();
            this.grupoEnEditor = null;
        }

        protected void cargarGrupoEnEditor(Grupo g)
        {
            if (enOtroHilo(() => this.cargarGrupoEnEditor(g))) return;
            UIGrupo ui = this.uiGrupo(g);
            // A group with no UIGrupo leaves the editor as it was.
            if (ui == null) return;
            DataGridView grid = this.GridEditoresDeVariables;
            grid.Rows.Clear();
            grid.Columns.Clear();
            this.grupoEnEditor = ui;
            // Headers are shown only for list groups; simple groups read as a description/value
            // table.
            grid.ColumnHeadersVisible = ui is UIGrupoDeLista;
            ui.cargarColumnas();
            // UIVariableSimple agrega siempre descripción, valor y unidad: la unidad va oculta si el grupo no tiene
            if (ui is UIGrupoDeSimples && grid.Columns.Count == 2)
                grid.Columns[grid.Columns.Add("col_2", "")].Visible = false;
            ui.cargarItems();
            // Each column is widened to fit all of its cells, but never narrowed below its current
            // width.
            foreach (DataGridViewColumn col in grid.Columns)
                col.Width = Math.Max(col.Width, col.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true));

            // cada fila guarda la variable que muestra (las simples en el orden del grupo)
            List<Variable> simples = g.Variables.FindAll(v => v is VariableSimple);
            // For a simple group with variables [S1, L, S2], simples is [S1, S2], so row 0 gets
            // S1, row 1 gets S2 and any further row gets null. Every row of a list group gets
            // Variables[0], which must exist.
            for (int i = 0; i < grid.Rows.Count; i++)
                grid.Rows[i].Tag = (ui is UIGrupoDeSimples) ? (i < simples.Count ? simples[i] : null) : g.Variables[0];
        }

        /// <summary>
        /// Rebuilds the editor for g while keeping the user's place. For example, with row 7
        /// selected and only 5 rows after the reload, the selection is not restored, but the scroll
        /// position still is if it fits.
        /// </summary>
        protected void recargarGrupoEnEditor(Grupo g)
        {
            if (enOtroHilo(() => this.recargarGrupoEnEditor(g))) return;
            DataGridView grid = this.GridEditoresDeVariables;
            // Position is captured before limpiarEditor clears the grid.
            int fila = grid.CurrentCell != null ? grid.CurrentCell.RowIndex : -1;
            int primera = grid.FirstDisplayedScrollingRowIndex;
            this.limpiarEditor();
            this.cargarGrupoEnEditor(g);
            if (primera >= 0 && primera < grid.Rows.Count)
                grid.FirstDisplayedScrollingRowIndex = primera;
            if (fila >= 0 && fila < grid.Rows.Count)
            {
                grid.CurrentCell = grid.Rows[fila].Cells[0];
                grid.Rows[fila].Selected = true;
            }
        }

        /// <summary>
        /// Vuelve a mostrar el grupo del editor (p. ej. tras leerlo del equipo).
        /// </summary>
        protected void syncGruposActual()
        {
            if (enOtroHilo(this.syncGruposActual)) return;
            if (this.grupoEnEditor != null)
                this.recargarGrupoEnEditor(this.grupoEnEditor.Modelo);
        }

        /// <summary>
        /// Muestra la grilla de asociación de alarmas (true) o el editor de variables (false).
        /// </summary>
        protected void iniciarEditorDeVariables(bool asociacionAlarmas)
        {
            if (enOtroHilo(() => this.iniciarEditorDeVariables(asociacionAlarmas))) return;
            this.GridAsociacionAlarmas.Visible = asociacionAlarmas;
            this.GridEditoresDeVariables.Visible = !asociacionAlarmas;
        }

        /// <summary>
        /// Editable simple variables go to editandoVarible; an editable list group opens the alarm
        /// editor; anything else is ignored.
        /// </summary>
        private void editarFila(int fila)
        {
            if (fila < 0 || this.grupoEnEditor == null) return;
            UIGrupoDeSimples simples = this.grupoEnEditor as UIGrupoDeSimples;
            VariableSimple vs = this.GridEditoresDeVariables.Rows[fila].Tag as VariableSimple;
            if (simples != null && vs != null && vs.Editable)
            {
                UIVariableSimple uiv = simples.variable(vs);
                if (uiv == null) return;
                // Remembering the group makes the next tree selection offer to send the change.
                this.grupoEditado = vs.Grupo;
                this.editandoVarible(uiv, this);
                this.syncGruposEnArbol();
            }
            else if (this.grupoEnEditor is UIGrupoDeLista && this.grupoEnEditor.Modelo.Editable)
            {
                this.GrupoEditarClicked(this.grupoEnEditor, this);
            }
        }

        /// <summary>
        /// Skips the header row (-1) and rows whose Tag is not a Variable, such as the extra rows
        /// of a simple group.
        /// </summary>
        private void GridEditoresDeVariables_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (this.OnDrawingVariable == null || e.RowIndex < 0 || e.RowIndex >= this.GridEditoresDeVariables.Rows.Count) return;
            DataGridViewRow fila = this.GridEditoresDeVariables.Rows[e.RowIndex];
            Variable v = fila.Tag as Variable;
            if (v != null)
                this.OnDrawingVariable(v, fila, e);
        }
        #endregion

        #region Menú y formulario

        /// <summary>
        /// Habilita los menús generales según el estado de la conexión.
        /// </summary>
        protected void MenuPrincipal()
        {
            if (this.Modelo == null || this.barraMenu == null) return;
            bool conectada = this.Modelo.Conectada;
            bool ocupada = this.Modelo.Ocupada;
            bool logueado = this.Modelo.HayUsuarioLogueado;
            this.MenuArchivo.Enabled = !ocupada;
            this.menuConectar.Enabled = !conectada;
            this.menuDesconectar.Enabled = conectada;
            this.menuLogin.Enabled = conectada && !ocupada;
            this.menuDescargarConfiguracion.Enabled = logueado && !ocupada;
            this.menuEnviarConfiguracion.Enabled = logueado && !ocupada;
            // Tests stays hidden unless a derived window added items through CrearTestsMenu.
            this.MenuTests.Visible = this.MenuTests.DropDownItems.Count > 0;
        }

        private void menuAbrirConfiguracionClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Abrir configuración";
                dlg.Filter = FiltroConfiguracion;
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // A load error is returned as a value, not thrown, and its name is shown to the
                // user.
                ErrorConfiguracion error = this.Modelo.CargarConfiguracion(dlg.FileName);
                if (error != ErrorConfiguracion.Ninguno)
                    MessageBox.Show("El archivo \"" + Path.GetFileName(dlg.FileName) + "\" no es una configuración válida de " +
                        this.Modelo.Nombre + " (" + error + ").", this.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    this.cambiarEtiquetaEstado("Configuración cargada de " + Path.GetFileName(dlg.FileName) + ".");
                // The editor and the tree are refreshed whether or not the load succeeded.
                this.syncGruposActual();
                this.syncGruposEnArbol();
            }
        }

        private void menuGuardarConfiguracionClick(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = "Guardar configuración";
                dlg.Filter = FiltroConfiguracion;
                dlg.DefaultExt = "xml";
                // Suggests a file named after the model, such as "<model name>.xml".
                dlg.FileName = this.Modelo.Nombre + ".xml";
                dlg.RestoreDirectory = true;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // Any failure while saving is shown to the user and not rethrown.
                try
                {
                    this.Modelo.GuardarConfiguracion(dlg.FileName);
                    this.cambiarEtiquetaEstado("Configuración guardada en " + Path.GetFileName(dlg.FileName) + ".");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("No se pudo guardar la configuración:\n" + ex.Message, this.AppName(),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Only a connected model has pending tasks cancelled and its user logged out; any
        /// exception is swallowed so the close always completes before the base handler runs.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            try
            {
                if (this.Modelo != null && this.Modelo.Conectada)
                {
                    this.Modelo.cancelarTareasPendientes();
                    this.Modelo.desloguear();
                }
            }
            catch (Exception) { }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Ejecuta m en el hilo de la ventana si se llama desde otro (respuestas del puerto serie).
        /// Devuelve true si lo pasó al hilo de la ventana.
        /// </summary>
        private bool enOtroHilo(MethodInvoker m)
        {
            // On the window's thread it returns false and the caller carries on. From another
            // thread it queues m without waiting and returns true, and the queued call re-enters
            // the caller on the window's thread. It still returns true when the window is already
            // disposed, so that call is dropped.
            if (!this.InvokeRequired) return false;
            try
            {
                if (!this.IsDisposed) this.BeginInvoke(m);
            }
            catch (InvalidOperationException) { } // ventana cerrada
            return true;
        }
        #endregion

        #region Manejadores comunes de la correctora

        /// <summary>
        /// Informa un resultado y refresca el editor, el árbol y los menús.
        /// </summary>
        protected void sincronizado(string msg)
        {
            this.cambiarEtiquetaEstado(msg);
            this.syncGruposActual();
            this.syncGruposEnArbol();
            this.syncMenu();
        }

        /// <summary>
        /// Primer login exitoso desde que se conectó: lee toda la configuración.
        /// </summary>
        protected virtual void onLogin(Correctora c)
        {
            // Reads the whole configuration through descargarConfiguracion once the first login
            // succeeds.
            this.descargarConfiguracion();
        }

        /// <summary>
        /// Registered by crearHandlers as the after-function handler for function 1; the status
        /// text depends only on whether the model now has a logged-in user.
        /// </summary>
        protected virtual void despuesDeLogin(byte f, byte[] respuesta, Correctora c)
        {
            this.cambiarEtiquetaEstado(this.Modelo.HayUsuarioLogueado ? "Sesión iniciada." : "Contraseña incorrecta.");
            this.syncMenu();
            this.syncForm();
        }

        protected virtual void onError()
        {
            this.cambiarEtiquetaEstado("Error de comunicación: la correctora no responde.");
            this.syncMenu();
        }

        protected virtual void onGrupoFuncInvalido()
        {
            this.cambiarEtiquetaEstado("Respuesta inválida: verifique el equipo y el firmware elegidos.");
            this.syncMenu();
        }

        protected virtual void onInicioDescarga()
        {
            // A progress of 0 of 1 makes the bar visible and empty.
            this.mostrarProgreso(0, 1);
            this.cambiarEtiquetaEstado("Descargando históricos...");
            this.syncMenu();
        }

        protected virtual void onDescargaCancelada()
        {
            // 1 of 1 fills and hides the bar before the final refresh.
            this.mostrarProgreso(1, 1);
            this.sincronizado("Descarga de históricos cancelada.");
        }

        protected virtual void onFinalDescarga()
        {
            this.mostrarProgreso(1, 1);
            this.sincronizado("Descarga de históricos finalizada.");
        }

        /// <summary>
        /// Barra de progreso de la descarga de históricos (Secuencia.Progreso): visible mientras hecho &lt; total.
        /// </summary>
        protected void mostrarProgreso(int hecho, int total)
        {
            // For example, hecho 3 and total 10 gives Maximum 10, Value 3 and a visible bar. A
            // total of 0 becomes 1, hecho is clamped to 0..Maximum, and the bar hides as soon as
            // hecho reaches total.
            if (enOtroHilo(() => this.mostrarProgreso(hecho, total))) return;
            this.barraProgreso.Maximum = Math.Max(total, 1);
            this.barraProgreso.Value = Math.Min(Math.Max(hecho, 0), this.barraProgreso.Maximum);
            this.barraProgreso.Visible = hecho < total;
        }

        /// <summary>
        /// Edita la fecha o la hora de la correctora con su editor y el resto de las variables con el general;
        /// true si el usuario aceptó un cambio.
        /// </summary>
        protected bool editarVariable(VariableSimple vs)
        {
            // Date and time are recognised only by these exact variable names; their Dato must be
            // a boxed float, or the cast throws.
            bool esFecha = vs.Nombre.Equals("Fecha correctora");
            if (esFecha || vs.Nombre.Equals("Hora correctora"))
            {
                float dato = (float)vs.Dato;
                UIEditorFecha editFecha = new UIEditorFecha(esFecha ? Utilidades.convertirFecha2DateTime(dato) : Utilidades.convertirHora2DateTime(dato), esFecha);
                editFecha.ShowDialog(this);
                if (editFecha.CambiosAceptados)
                    vs.Dato = esFecha ? Utilidades.convertirDateTime2Fecha(editFecha.ValorModificado) : Utilidades.convertirDateTime2Hora(editFecha.ValorModificado);
                return editFecha.CambiosAceptados;
            }
            UIEditor edit = new UIEditor(vs);
            edit.ShowDialog(this);
            if (edit.CambiosAceptados)
                vs.ModificarDato(Utilidades.convertirAObjecto(edit.ValorModificado, vs.Dato.GetType()));
            // Returns whether the dialog was accepted, even if the value did not change.
            return edit.CambiosAceptados;
        }
        #endregion

        #region Metodos Virtuales

        /// <summary>
        /// Records whether the whole application is closing before the form closes.
        /// </summary>
        public virtual void Close(bool force)
        {
            this.ForceExit = force;
            this.Close();
        }

        /// <summary>
        /// A failure to open the port is reported in the status bar and a message box, not thrown;
        /// the title is updated in both cases.
        /// </summary>
        public virtual void conectar()
        {
            try
            {
                this.Modelo.conectar(this.puerto);
                this.cambiarEtiquetaEstado("Conectado a " + this.puerto + ".");
            }
            catch (Exception e)
            {
                this.cambiarEtiquetaEstado("No se pudo abrir el puerto " + this.puerto + ".");
                MessageBox.Show("No se pudo abrir el puerto " + this.puerto + ":\n" + e.Message, this.AppName(),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.syncForm();
        }

        /// <summary>
        /// Cancels pending tasks and logs out; errors are shown and the title is updated either
        /// way.
        /// </summary>
        public virtual void desconectar()
        {
            try
            {
                this.Modelo.cancelarTareasPendientes();
                this.Modelo.desloguear();
                this.cambiarEtiquetaEstado("Desconectado.");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, this.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.syncForm();
        }

        public virtual string AppName()
        {
            // The application name constant, followed by " - " and the model name once a model
            // exists.
            return Program.APP_NAME + (this.Modelo != null ? " - " + this.Modelo.Nombre : "");
        }

        /// <summary>
        /// Configuración con la que se trabaja sin conexión.
        /// </summary>
        public virtual void cargarConfiguracionInicial()
        {
        }

        /// <summary>
        /// Must assign Modelo; it runs before any control exists.
        /// </summary>
        protected virtual void crearCorrectora(bool trabajarSinConexion)
        {
        }

        /// <summary>
        /// Manejadores comunes; cada ventana agrega los de sus funciones.
        /// </summary>
        protected virtual void crearHandlers()
        {
            this.Modelo.ErrorConeccion += new ConnectionErrorHandler(this.onError);
            this.Modelo.GrupoFuncionInvalido += new FunctionGroupInvalid(this.onGrupoFuncInvalido);
            this.Modelo.agregarDespuesDeEjecFuncion(1, this.despuesDeLogin);
        }

        protected virtual void CrearListaIconos()
        {
            // Keys are icon names; a node shows an icon when its ImageKey matches one of them.
            this.listaIconos.Images.Add("Calibración Temperatura", Resources.icoCalibracionTemperatura);
            this.listaIconos.Images.Add("Calibración Presión", Resources.icoCalibracionPresion);
        }

        protected virtual void asignarIconos()
        {
            this.arbol.ImageList = this.listaIconos;
        }

        protected virtual void crearMenuCalibracion()
        {
            // The two freeze items get no click handler here.
            this.menuCalibracion.DropDownItems.AddRange(new ToolStripItem[] { this.menuTemperaturaCongelada,
                this.menuPresionCongelada, new ToolStripSeparator(), this.menuIniciarCalibracion, this.menuVerificarCalibracion });
        }

        protected virtual void crearMenuHistoricos()
        {
        }

        protected virtual void crearMenuTotalizados()
        {
        }

        protected virtual void crearMenuReportes()
        {
        }

        protected virtual void CrearTestsMenu()
        {
        }

        protected virtual void cambiarEtiquetaEstado(string msg)
        {
            if (enOtroHilo(() => this.cambiarEtiquetaEstado(msg))) return;
            this.etiquetaEstado.Text = msg;
        }

        /// <summary>
        /// Split in two so an override of _syncMenu always runs on the window's thread.
        /// </summary>
        protected virtual void syncMenu()
        {
            if (enOtroHilo(this.syncMenu)) return;
            this._syncMenu();
        }

        protected virtual void _syncMenu()
        {
            this.MenuPrincipal();
        }

        protected virtual void syncForm()
        {
            if (enOtroHilo(this.syncForm)) return;
            string estado;
            // Precedence: logged in, then connected, then working offline, then disconnected.
            if (this.Modelo.HayUsuarioLogueado)
                estado = "Conectado";
            else if (this.Modelo.Conectada)
                estado = "Sin iniciar sesión";
            else if (this.Modelo.TrabajarSinConexion)
                estado = "Sin conexión";
            else
                estado = "Desconectado";
            // The port is left out of the title only while working offline without a connection;
            // for example "<app> - <model> [COM1] - Conectado".
            string enPuerto = (this.Modelo.TrabajarSinConexion && !this.Modelo.Conectada) ? "" : " [" + this.puerto + "]";
            this.Text = this.AppName() + enPuerto + " - " + estado;
        }

        protected virtual void sincronizarInterface(TipoValidTrama valTipo)
        {
            if (enOtroHilo(() => this.sincronizarInterface(valTipo))) return;
            this._sincronizarInterface(valTipo);
        }

        /// <summary>
        /// Lee toda la configuración del equipo; las respuestas actualizan árbol y editor.
        /// </summary>
        protected virtual void _sincronizarInterface(TipoValidTrama valTipo)
        {
            // The configuration is read from the meter, and the menus are resynced right after the
            // request is made.
            this.Modelo.leerTodaConfiguracion(valTipo);
            this.syncMenu();
        }

        protected virtual void enviarPassword()
        {
            // The reply arrives later through despuesDeLogin.
            this.Modelo.login(this.password, this.Modelo.TipoValidacionTrama);
        }

        protected virtual void descargarConfiguracion()
        {
            this.sincronizarInterface(this.Modelo.TipoValidacionTrama);
        }

        protected virtual void enviarConfiguracion()
        {
            DialogResult r = MessageBox.Show("¿Incluir las calibraciones?", this.AppName(),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes includes the calibrations, No leaves them out and Cancel aborts; a write failure
            // is shown and not rethrown.
            if (r == DialogResult.Cancel) return;
            try
            {
                this.Modelo.escribirTodaConfiguracion(r == DialogResult.Yes, this.Modelo.TipoValidacionTrama);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, this.AppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.syncMenu();
        }

        /// <summary>
        /// Factory methods so derived windows can supply their own UIGrupo types.
        /// </summary>
        protected virtual UIGrupoDeSimples crearGrupoDeSimples(Grupo g)
        {
            return new UIGrupoDeSimples(g, this);
        }

        protected virtual UIGrupoDeLista crearGrupoDeLista(Grupo g)
        {
            return new UIGrupoDeLista(g, this);
        }

        /// <summary>
        /// Nodo elegido en el árbol: o es la Correctora (raíz), una Facilidad o un Grupo.
        /// </summary>
        protected virtual void nodoSeleccionado(object o)
        {
            // The historic and the editor are cleared first, so selecting the root or a facility
            // leaves the editor empty.
            Grupo g = o as Grupo;
            this.historicoSeleccionado = null;
            this.limpiarEditor();
            if (g != null)
            {
                this.cargarGrupoEnEditor(g);
                // Only list groups are checked, and their first variable decides whether they
                // count as a historic.
                if (g.Tipo == Grupo.TipoGrupo.VariableLista && this.Modelo.esVariableHistorico(g.Variables[0]))
                    this.historicoSeleccionado = (VariableLista)g.Variables[0];
            }
            this.syncMenu();
        }

        /// <summary>
        /// El usuario pidió editar una variable del editor (doble clic).
        /// </summary>
        protected virtual void editandoVarible(UIVariableSimple v, UICorrectora c)
        {
        }

        /// <summary>
        /// Se dejó un grupo editado; si guardar, se escribe en el equipo.
        /// </summary>
        protected virtual void grupoModificado(Grupo g, Correctora c, bool guardar)
        {
            // Writes with the group's write function, the model's write timeout and its frame
            // validation type; the tree is refreshed whether or not anything was written.
            if (guardar)
                c.ejecutarFuncion(g.FuncionEscritura, c.TimeOutEscritura, c.TipoValidacionTrama);
            this.syncGruposEnArbol();
        }

        protected virtual void GrupoDescargarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
        }

        /// <summary>
        /// Antes de escribir el grupo; una excepción cancela el envío.
        /// </summary>
        protected virtual void GrupoEnviarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
        }

        protected virtual void GrupoEditarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            // Selecting first makes the editor show this group before the dialog opens.
            this.SeleccionarGrupo(uiGrupo.Modelo);
            ConfigAlarmas alarmas = uiGrupo.Modelo.Variables.Find(v => v is ConfigAlarmas) as ConfigAlarmas;
            // The dialog opens only when the group contains a ConfigAlarmas; accepting it reloads
            // the editor and the tree colors.
            if (alarmas != null && new UIConfiguracionAlarma(alarmas).ShowDialog(this) == DialogResult.OK)
            {
                this.recargarGrupoEnEditor(uiGrupo.Modelo);
                this.syncGruposEnArbol();
            }
        }

        protected virtual void GrupoPaginaSiguienteClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
        }

        protected virtual void GrupoPaginaAnteriorClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
        }

        protected virtual void GrupoCancelarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            // Cancels the model's pending tasks and resyncs the menus.
            this.Modelo.cancelarTareasPendientes();
            this.syncMenu();
        }

        protected virtual void GrupoEditado(UIGrupoDeSimples uiGrupo, UIVariableSimple uiVariableSimple, UICorrectora uiCorrector, string nuevoValor)
        {
            // A value edited in a simple group only needs the tree colors refreshed.
            this.syncGruposEnArbol();
        }

        protected virtual void menuIniciarCalibracionClick(object sender, EventArgs e)
        {
        }

        protected virtual void menuVerificarCalibracionClick(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
