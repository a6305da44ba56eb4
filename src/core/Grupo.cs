using System;
using System.Collections.Generic;

namespace Correctoras.src.core
{    
    /// <summary>
    /// Clase que representa a los grupos de variables en el dispositivo, los grupos están compuestos de variables de cualquier tipo.
    /// </summary>
    [Serializable]
    public class Grupo : IComparable
    {
        #region Atributos

        private string nombre;                      //El nombre del grupo
        private Facilidad facilidad;                //La facilidad
        private List<Variable> variables;           //La lista de variables
        private bool interno;                       //Define si el grupo es de sistema o no.
        private byte fLectura;                      //Num. de función para lectura de datos
        private byte fEscritura;                    //Num. de función para escritura de datos

        #endregion

        #region Propiedades de la Clase
        
        /// <summary>
        /// Obtener las variables que contiene el grupo.
        /// </summary>
        public List<Variable> Variables
        {
            get { return variables; }
        }




                        
        /// <summary>
        /// Obtener la facilidad.
        /// </summary>        
        public Facilidad Facil
        {
            get { return facilidad; }
        }

        /// <summary>
        /// Sirve Para Metodos de Comodidad a la hora de verificar si el presente grupo es de Sistema o Usuario. Permite editar o solo consultar.. Etc.
        /// </summary>
        public bool Interno
        {
            get { return interno; }
            set { interno = value; }
        }
        /// <summary>
        /// Dice si tiene alguna variable editable
        /// </summary>
        public bool Editable
        {
            get
            {
                bool editable = false;
                foreach (Variable v in this.Variables)
                {
                    if (v.Editable)
                    {
                        editable = true;
                        break;
                    }
                }
                return editable;
            }
        }
        /// <summary>
        /// Dice si una de las variables ha sido modificada
        /// </summary>
        public bool Modificado
        {
            get
            {
                bool mod = false;
                foreach (Variable v in this.Variables)
                {
                    mod |= v.modificada();
                    if (mod)
                        break;
                }
                return mod;
            }
        }

        /// <summary>
        /// Pone nuevos en False las banderas de nuevos de todas las variables. Se implementa en el nuevo protocolo
        /// </summary>
        public void SincronizarVariables()
        {
            //Indicar que ya se enviaron a la cola
            foreach (Variable v in this.Variables)
            {
                v.sincronizar();
            }
        }


        /// <summary>
        /// Contiene la funcion de lectura del grupo
        /// </summary>
        public byte FuncionLectura
        {
            get { return this.fLectura; }
            set { this.fLectura = value; }
        }

        /// <summary>
        /// Saber si tiene funcion de lectura el grupo
        /// </summary>
        public bool TengoFuncLectura
        {
            get { return this.fLectura > 0; }
        }

        /// <summary>
        /// Cointiene la funcion de escritura del grupo
        /// </summary>
        public byte FuncionEscritura
        {
            get { return this.fEscritura; }
            set { this.fEscritura = value; }
        }
        
        
        /// <summary>
        /// Saber si el grupo tiene funcion para escribir cosas
        /// </summary>
        public bool TengoFuncEscritura
        {
            get { return this.fEscritura > 0; }
        }
        #endregion

        #region Metodos de la clase

        public virtual int CompareTo(object g)
        {
            Grupo ga = g as Grupo;
            if (ga == null) throw new ArgumentException();
            return this.ToString().CompareTo(ga.ToString());
        }
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="nombre">Nombre del grupo</param>
        /// <param name="f">Facilidad a la que pertenece el grupo</param>
        public Grupo(string nombre, Facilidad f)
        {
            this.nombre = nombre;
            this.interno = false;
            variables = new List<Variable>();

            facilidad = f;
            facilidad.agregarGrupo(this);

            this.fEscritura = 0; //No tiene función de escritura definida
            this.fLectura = 0; //No Tiene función de lectura definida


        }

        /// <summary>
        /// Enumeración de los tipos de grupo que pueden existir
        /// </summary>
        public enum TipoGrupo { VariablesSimples, VariableLista, Vacio }

        /// <summary>
        /// Agregar variable al grupo.
        /// </summary>
        /// <param name="v">La variable</param>
        public void agregarVariable(Variable v)
        {
            if (variables.Count == 0)
                variables.Add(v);
            else
                if (Tipo == TipoGrupo.VariablesSimples)
                {
                    if (!this.existeVariable(v))
                        variables.Add(v);
                }
                else
                    throw new ArgumentException();
        }
        /// <summary>
        /// Obtener el tipo de grupo que es.
        /// </summary>
        public TipoGrupo Tipo
        {
            
            get
            {
                TipoGrupo tipo = TipoGrupo.Vacio;
                if (variables.Count != 0)
                {
                    if (this.variables[0] is VariableLista)
                        tipo = TipoGrupo.VariableLista;
                    else
                        tipo = TipoGrupo.VariablesSimples;

                    return tipo;
                }
                return tipo;
            }
        }

        /// <summary>
        /// Comprobar si existe una variable en este grupo.
        /// </summary>
        /// <param name="var">La Variable.</param>
        /// <returns></returns>
        public bool existeVariable(Variable var)
        {
            return variables.Exists(v => v.CompareTo(var) == 0);
        }

        /// <summary>
        /// Comprobar si existe una variable en el grupo
        /// </summary>
        /// <param name="nombre"></param>
        /// <returns></returns>
        public bool existeVariable(string nombre)
        {
            return variables.Exists(v => v.Nombre.CompareTo(nombre) == 0);
        }
        
        
        /// <summary>
        /// Obtener una variable
        /// </summary>
        /// <param name="nombre"></param>
        /// <returns></returns>
        public Variable variable(string nombre)
        {
            return variables.Find(v =>
                                       {
                                           bool bln = v.Nombre.CompareTo(nombre) == 0;
                                           if (!bln) bln = v.Descripcion.CompareTo(nombre) == 0;
                                           return bln;
                                       });
        }




       
        /// <summary>
        /// Obtener nombre.
        /// </summary>
        public string Nombre
        {
            get { return nombre; }
        }
        #endregion

        public override string ToString()
        {
            return (this.Facil != null ? this.Facil.ToString() : null) + "-" + this.Nombre;
        }
    }
}
