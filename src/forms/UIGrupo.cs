/*
 * Abstract base for one group of variables in the UI. It holds the group model and its owning
 * corrector view, and adds a tree node for the group under the corrector's tree. When the node's
 * context menu asks for a download or a send, it runs the group's read or write function.
 * Subclasses supply the context menu, grid columns, column widths and items. Construction alone
 * places the node in the tree; columns and items load only when cargarColumnas and cargarItems are
 * called.
 */
using System;
using System.Windows.Forms;

using Correctoras.src;
using Correctoras.src.core;

namespace Correctoras.src.forms
{
    public abstract class UIGrupo
    {

        #region manejadores de eventos publicos
        public event DescargarClicked OnDescargar;
        public event EnviarClicked OnEnviar;


        #endregion
        #region variables de Miembro

        private UICorrectora uiCorrectora;
        private Grupo g;

        private ImageList imgList;

        #endregion

        #region Constructores
        /// <summary>
        /// Both fields are assigned before agregarmeEnEquipo runs, because it reads Modelo and
        /// Correctora. It runs inside the base constructor, so any override it reaches,
        /// menuContextual included, executes before the subclass constructor body.
        /// </summary>
        public UIGrupo(Grupo g, UICorrectora ui)
        {
            this.g = g;
            uiCorrectora = ui;
            imgList = new ImageList();
            agregarmeEnEquipo();
        }
        #endregion


        #region Menu Contextual
        public const string MenuDescargaTexto = "Descargar";
        public const string MenuEnviarTexto = "Enviar";
        #endregion

        #region Propiedades
        public UICorrectora Correctora
        {
            get { return this.uiCorrectora; }
        }

        public Grupo Modelo
        {
            get { return this.g; }
        }
        #endregion

        #region Devolver el string con mayor extensión de entre los de la colección
        /// <summary>
        /// Keeps the first string strictly longer than every one before it and skips nulls: for
        /// {"ab", null, "abcd", "wxyz"} it returns "abcd". An empty array, or one holding only
        /// nulls, gives an empty string.
        /// </summary>
        protected string stringMasLargo(string[] strings)
        {
            string stringMasLargo = null;
            int longitud = 0;
            foreach (string str in strings)
            {
                if (str != null && str.Length > longitud)
                {
                    longitud = str.Length;
                    stringMasLargo = str;
                }
            }
            if (stringMasLargo == null)
                stringMasLargo = "";
            return stringMasLargo;
        }
        #endregion

        #region Metodos Virutales y abstractos
        public abstract void cargarColumnas();

        public abstract void cargarItems();

        protected virtual void ejecutarFuncLectura()
        {
            if (this.Modelo.TengoFuncLectura)
            {
                this.Correctora.Modelo.ejecutarFuncion(Modelo.FuncionLectura,
                    this.Correctora.Modelo.TimeOutLectura, Correctora.Modelo.TipoValidacionTrama);

            }
        }
        protected virtual void ejecutarFuncEscritura()
        {
            if (this.Modelo.TengoFuncEscritura)
            {
                this.Correctora.Modelo.ejecutarFuncion(Modelo.FuncionEscritura,
                    this.Correctora.Modelo.TimeOutEscritura, Correctora.Modelo.TipoValidacionTrama);

            }
        }


        protected abstract ContextMenu menuContextual();
        protected abstract int anchoDeColumna(int numero);

        /// <summary>
        /// Internal groups get no tree node. The node's image keys equal its text, so its icon is
        /// the image stored under the group name.
        /// </summary>
        protected virtual void agregarmeEnEquipo()
        {
            if (!Modelo.Interno)
            {
                Correctora.raizArbol();
                TreeNode nodoPadre = Correctora.nodoArbol(Modelo.Facil);
                TreeNode nodo = new TreeNode(g.Nombre);
                nodo.ImageKey = nodo.Text;
                nodo.SelectedImageKey = nodo.Text;
                nodo.ContextMenu = menuContextual();
                nodoPadre.Nodes.Add(nodo);
            }
        }
        #endregion


        #region Método manejador de Event Handler
        protected virtual void DescargarClick(object sender, EventArgs e)
        {
            OnDescargar(this, Correctora);
            this.ejecutarFuncLectura();

        }
        /// <summary>
        /// Any exception from the send subscribers or the write function is caught and discarded
        /// here; the download handler has no such guard.
        /// </summary>
        protected virtual void EnviarClick(object sender, EventArgs e)
        {
            try
            {
                OnEnviar(this, Correctora);
                this.ejecutarFuncEscritura();
            }
            catch (Exception) { }

        }
        #endregion
    }
}
