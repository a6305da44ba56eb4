using System;
using System.Collections.Generic;

namespace Correctoras.src.core
{
    /// <summary>
    /// Clase que representa las Facilidades del equipo, cada facilidad esta compuesta de grupos y variables.
    /// </summary>
    [Serializable()]
    public class Facilidad
    {
        #region Atributos

        private string nombre;                      //Nombre de la facilidad
        private List<Grupo> grupos;                 //Los grupos pertenecientes a la facilidad

        #endregion

        #region Metodos

        public virtual int CompareTo(object f)
        {
            Facilidad fa = f as Facilidad;
            if (fa == null) throw new ArgumentException();
            return this.ToString().CompareTo(fa.ToString());
        }
       
        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="nombre">nombre de la Facilidad</param>
        public Facilidad(string nombre)
        {
            this.nombre = nombre;
            this.grupos = new List<Grupo>();
        }
     
        /// <summary>
        /// Permite agregar un grupo a la facilidad.
        /// </summary>
        /// <param name="g">Grupo</param>
        public void agregarGrupo(Grupo g)
        {
            if (!existeGrupo(g))
                grupos.Add(g);
        }

        /// <summary>
        /// Comprueba si el grupo grp pertenece a la facilidad
        /// </summary>
        /// <param name="grp">Nombre del grupo</param>
        /// <returns></returns>
        public bool existeGrupo(Grupo grp)
        {
            return grupos.Exists(g => g.Nombre.CompareTo(grp.Nombre) == 0);
        }

        /// <summary>
        /// Comprueba si existe el grupo
        /// </summary>
        /// <param name="nombre">Nombre del grupo</param>
        /// <returns></returns>
        public bool existeGrupo(string nombre)
        {
            return grupos.Exists(g => g.Nombre.CompareTo(nombre) == 0);
        }

        /// <summary>
        /// Obtiene el grupo llamado nombre
        /// </summary>
        /// <param name="nombre"></param>
        /// <returns></returns>
        public Grupo grupo(string nombre)
        {

            return grupos.Find(g=> g.Nombre.CompareTo(nombre)==0);
           
         }

        #endregion

        #region Properties

        /// <summary>
        /// Obtener grupos de la facilidad.
        /// </summary>
        public List<Grupo> Grupos
        {
            get { return grupos; }
        }


        /// <summary>
        /// Obtener el nombre de la facilidad.
        /// </summary>
        public string Nombre
        {
            get { return nombre; }
        }

        #endregion

        public override string ToString()
        {
            return Nombre;
        }
    }
}
