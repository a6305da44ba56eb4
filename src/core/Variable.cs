/*
 * Abstract, serializable base for named variables that belong to a Grupo and are ordered by the
 * text "group-name". The constructor stores the settings and, when a parent is given, registers
 * the new variable with that Grupo through agregarVariable. Subclasses supply the value-specific
 * work: unit changes, conversion to bytes, and the sincronizar, deshacer and modificada members.
 * Facil and ToString read the parent group, so they need a variable created with a non-null Grupo.
 */
using System;

namespace Correctoras.src.core
{
    [Serializable]
    public abstract class Variable : IComparable
    {
        #region Declaración de Campos Generales
        protected string nombre;
        private string descripcion;
        private enums.TipoValidExpresion regEpresion;
        private int? longitudDato;
        private bool editable;
        private Grupo padre;
        #endregion
        #region Declaración de Métodos Generales
        public abstract void cambiarUnidades(string formaUnidadTemp, string formaUnidadPres, string formaUnidadVol);
        public abstract byte[] ToByteArray();
        public abstract void sincronizar();
        public abstract void deshacer();
        public abstract bool modificada();
        /// <summary>
        /// Orders variables by their ToString text, group first and then name, using
        /// culture-sensitive string comparison; anything that is not a Variable, null included,
        /// throws ArgumentException.
        /// </summary>
        public virtual int CompareTo(object other)
        {
            Variable v = other as Variable;
            if (v != null)
            {
                return this.ToString().CompareTo(v.ToString());
            }
            else
            {
                throw new ArgumentException();
            }
        }
        #endregion
        #region Constructor common
        /// <summary>
        /// A null name becomes an empty string. Registration with padre runs inside this base
        /// constructor, so the group receives the variable before any subclass constructor body has
        /// set its own fields.
        /// </summary>
        public Variable(string nombre, bool editable, Grupo padre, string descripcion = "", int? plongitudDato = null, enums.TipoValidExpresion regExpresion = enums.TipoValidExpresion.Ninguna)
        {
            if (nombre == null)
            {
                nombre = "";
            }
            this.regEpresion = regExpresion;
            this.longitudDato = plongitudDato;
            this.descripcion = descripcion;
            this.nombre = nombre;
            this.editable = editable;
            if (padre != null)
            {
                this.padre = padre;
                this.padre.agregarVariable(this);
            }
        }
        #endregion
        #region Propiedades Generales
        public Grupo Grupo
        {
            get
            {
                return this.padre;
            }
        }
        public Facilidad Facil
        {
            get
            {
                return this.Grupo.Facil;
            }
        }
        public string Nombre
        {
            get
            {
                return this.nombre;
            }
        }
        /// <summary>
        /// Falls back to the name when the description is null or empty.
        /// </summary>
        public string Descripcion
        {
            get
            {
                if (!String.IsNullOrEmpty(this.descripcion))
                {
                    return this.descripcion;
                }
                else
                {
                    return this.nombre;
                }
            }
        }
        public int? LongitudDato
        {
            get
            {
                return this.longitudDato;
            }
        }
        public enums.TipoValidExpresion TipoExpresionRegular
        {
            get
            {
                return this.regEpresion;
            }
        }
        public bool Editable
        {
            get
            {
                return this.editable;
            }
            set
            {
                this.editable = value;
            }
        }
        #endregion

        public override string ToString()
        {
            return this.Grupo.ToString() + "-" + this.Nombre;
        }
    }
}
