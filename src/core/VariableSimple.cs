#region Using Directives

using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.core.Unidades;

#endregion

namespace Correctoras.src.core
{
    /// <summary>
    /// Clase que define las metotodos y comportamiento particular de una variable de un 
    /// tipo valor base, unidad o ErrorValor que no contiene y no depende de otras variables
    /// </summary>
    
    #region VariableSimple

    [Serializable]
    public class VariableSimple:Variable 
    {
        #region Atributos

        private Object dato;
        private Object datoAnterior;
        private Boolean datoLimitado;
        private Object datoMinimo;
        private Object datoMaximo;
        private Object[] datosInvalidos;
        private Unidad unidadBase;
        private Unidad unidadActual;
        //Representa la Presicion -->cantidad de decimales--> para el Float o double dependiendo del dato
        private Object presicion;
        private SortedList<Object, String> valoresPosibles;
        //Etiqueta para el dato Nulo 
        public const string EtiquetaDatoNulo = "Ninguno";

        #endregion

        #region Propiedades

        public bool DatoLimitado
        {
            get { return datoLimitado; }
            set { datoLimitado = value; }
        }

        public Object DatoMinimo
        {
            get { return datoMinimo; }
            set { datoMinimo = value; }
        }

        public Object DatoMaximo
        {
            get { return datoMaximo; }
            set { datoMaximo = value; }
        }

        public Object[] DatosInvalidos
        {
            get { return datosInvalidos; }
        }

        #endregion

        #region Constructores
        
        //Es el constructor para variables genericas sin limites no listas
        public VariableSimple(String nombre, bool editable, Grupo padre, 
              String unidad, Object dato, String descripcion = "", Int32? plogitudDato = null, TipoValidExpresion regExpresion = TipoValidExpresion.Ninguna) :
            base(nombre, editable, padre, descripcion, plogitudDato, regExpresion)
        {
            this.dato = dato;
            // datoAnterior starts equal to dato, so a new variable doesn't report itself as
            // modified.
            this.datoAnterior = dato;
            this.unidadBase = FabricaUnidades.obtenerUnidad(unidad);
            this.unidadActual = unidadBase;
            this.valoresPosibles = new SortedList<Object, String>();
            this.datoLimitado = false;
        }

        //Es el constructor para variables genericas CON limites no listas
        public VariableSimple(String nombre, bool editable, Grupo padre,
              String unidad, Object dato, Object datoMinimo, Object datoMaximo, Object[] datosInvalidos, 
              String descripcion = "", Int32? plongitudDato = null, TipoValidExpresion regExpresion = TipoValidExpresion.Ninguna) :
            this(nombre, editable, padre, unidad, dato, descripcion, plongitudDato, regExpresion)
        {
            // The limited constructor runs the plain constructor first and then turns limits on.
            this.datoLimitado = true;
            this.datoMinimo = datoMinimo;
            this.datoMaximo = datoMaximo;
            this.datosInvalidos = datosInvalidos;
        }

        #endregion

        #region Metodos

        public virtual String interpretar(Object valor)
        {
            //Atiende errores y excepciones
            String result = null;
            //Debe de ser validado si el valor de estre objeto es aceptable
            if (esValidoElValor(valor))
            {
                //En caso de que haya definido explicitamente los valores posibles para que interpreten los comando que se requiera
                if (valoresPosibles.Keys.Count != 0)
                {
                    //Si no existe el valor en la colección
                    if (!tengoElValor(valor)) result = valoresPosibles[ValoresPosibles[0]];
                    //Si existe el valor en la colección
                    else result = valoresPosibles[valor];
                }
                else
                {
                    if (presicion != null)
                    {
                        // Precision n builds a pattern with n zeros, e.g. 2 gives "{0:0.00}" and
                        // 3.14159 becomes "3.14". This reads the field, so an unset precision
                        // falls to Convert.ToString even though the Presicion getter reports 0.
                        result = String.Format("{0:0." + new string('0', ((int) presicion)) + "}", valor);
                    }
                    else
                    {
                        result = Convert.ToString(valor);
                    }

                }
            }
            else
            {
                throw new ArgumentException();
            }

            return result;
        }

        //Metodo inverso a la interpretacion
        public virtual Object desinterpretar(String interpretado)
        {
            Object result = null;
            // The search is linear over the keys in sort order, so when two keys share a text the
            // smaller key is returned. Returns null when no text matches.
            foreach (Object key in valoresPosibles.Keys)
            {
                if (valoresPosibles[key].CompareTo(interpretado) == 0)
                {
                    result = key;
                    break;
                }
            }
            return result;
        }

        //Responde si existe el valor en los interpretados
        public virtual bool tengoElValor(Object valor)
        {
            return valoresPosibles.ContainsKey(valor);
        }

        //Responde si el valor es aceptable para este objeto
        public virtual bool esValidoElValor(Object valor)
        {
            bool result = true;
            foreach (Object key in valoresPosibles.Keys)
            {
                if (key.Equals(valor))
                {
                    result = true;
                    break;
                }
            }
           return result;
        }

        public bool valorEnRango(String valor)
        {
            bool result = false;
            
            try
            {
                float value = Convert.ToSingle(valor);
                float minorValue = Convert.ToSingle(DatoMinimo);
                float majorValue = Convert.ToSingle(DatoMaximo);
                
                // The limits are kept in the base unit and are converted to the unit in use,
                // because the incoming text is read in that unit.
                if (!this.unidadBase.Equals(this.unidadActual))
                {
                    Object minorValueInUnitActual = FabricaUnidades.Convertir(this.unidadBase, this.unidadActual, Convert.ToSingle(DatoMinimo));
                    Object majorValueInUnitActual = FabricaUnidades.Convertir(this.unidadBase, this.unidadActual, Convert.ToSingle(DatoMaximo));
                    minorValue = Convert.ToSingle(minorValueInUnitActual);
                    majorValue = Convert.ToSingle(majorValueInUnitActual);
                }

                // Equal limits turn off the range check. Unset limits both convert to 0, so with
                // no limits every number passes and only datosInvalidos can reject it.
                result = ((minorValue == majorValue) ? true : (value >= minorValue && value <= majorValue)); //verifica si esta en el rango minimo y maximo
                // A value inside the range is still rejected if it matches an entry in
                // datosInvalidos.
                if (result)
                    if (datosInvalidos != null && datosInvalidos.Length > 0)
                    {
                        foreach(var invalid in datosInvalidos)
                        {
                            if (Convert.ToSingle(invalid) == value)
                            {
                                result = false; 
                                break;
                            }
                        }
                    }
            }
            catch { result = false; }
            return result;
        }

        //Responde si existe el valor en los interpretados
        public bool existeValorPosible(object valor)
        {
            bool result = false;
            foreach (Object key in valoresPosibles.Keys)
            {
                if (key.Equals(valor))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        //Metodo de utilidad para las losgicas de las variblesVolatiles asociadas a otras variables
        public bool agregarValorPosible(Object valor, String representacion)
        {
            bool res = false;
            // A duplicate returns false and keeps the representation already stored. SortedList
            // needs keys that compare with each other, so mixing key types can throw on Add.
            if (!existeValorPosible(valor))
            {
                res = true;
                valoresPosibles.Add(valor, representacion);
            }
            return res;
        }

        //Quita el valor de la memoria de valoresPosibles
        public void quitarValorPosible(Object valor)
        {
            if (existeValorPosible(valor))
            {
                valoresPosibles.Remove(valor);
            }
        }

        //Me dice si he mantenido la referencia de posibles valores que puede tomar 
        public bool TengoValoresPosibles
        {
            get { return valoresPosibles.Keys.Count > 0; }
        }

        //ESTO cuidado debe de devolver siempre una copia de mi variable es decir un posibles valores nuevo
        public Object[] ValoresPosibles
        {
            get
            {
                List<object> result = new List<Object>();
                foreach (Object key in valoresPosibles.Keys)
                {
                    result.Add(key);
                }
                return result.ToArray();
            }
        }

        //Me devuelve la representacion de los bytes de mi variable en un array de bytes
        public override byte[] ToByteArray()
        {
            byte[] b = null;
            //El primer paso es pasar a la unidad base si no es null..
           Object datoEnBase = FabricaUnidades.Convertir(this.unidadActual, this.unidadBase, this.dato);
            // The branch is chosen by the type of dato, not by the converted value. A null dato
            // fails here, and an unlisted type throws ArgumentException.
            if (dato.GetType().FullName.CompareTo("System.String") == 0)
            {
                b = (ASCIIEncoding.ASCII.GetBytes(datoEnBase.ToString()));
            }
            else if (dato.GetType().FullName.CompareTo("System.Int32") == 0)
            {
                // BitConverter uses the machine's byte order.
                b = (BitConverter.GetBytes((Int32)datoEnBase));
            }
            else if (dato.GetType().FullName.CompareTo("System.UInt32") == 0)
            {
                b = (BitConverter.GetBytes((UInt32)datoEnBase));
            }
            else if (dato.GetType().FullName.CompareTo("System.UInt16") == 0)
            {
                b = (BitConverter.GetBytes((UInt16)datoEnBase));
            }
            else if (dato.GetType().FullName.CompareTo("System.Int32") == 0)
            {
                b = (BitConverter.GetBytes((Int32)datoEnBase));
            }
            else if (dato.GetType().FullName.CompareTo("System.Int16") == 0)
            {
                b = (BitConverter.GetBytes((Int16)datoEnBase));
            }
            else if (dato.GetType().FullName.CompareTo("System.Single") == 0)
            {
                b = (BitConverter.GetBytes((Single)datoEnBase));
            }
            else if (dato.GetType().FullName.CompareTo("System.Byte") == 0)
            {
                b = new Byte[] { Convert.ToByte(datoEnBase) };
            }
            else if (dato.GetType().FullName.CompareTo("System.DateTime") == 0)
            {
                DateTime d = (DateTime)datoEnBase;
                // Only day, month, year and hour are kept, one byte each; minutes and seconds are
                // dropped. The year is stored as an offset from 2000, so only years 2000 to 2255
                // fit in its byte.
                b = new List<byte>{(byte)d.Day,
                                   (byte)d.Month,
                                   (byte)(d.Year-2000),
                                   (byte)d.Hour}.ToArray();
            }
            else
            {
                throw new ArgumentException();
            }

            return b;
        }

        #endregion

        #region Encapsulado

        public Object Dato
        {
            set
            {
               if (!esValidoElValor(value)) throw new ArgumentException();
                // The value passed in is converted between the two units before it is stored.
                dato = FabricaUnidades.Convertir(unidadBase, unidadActual, value);
            }
            get
            {
                return dato;
            }
        }

        /// <summary>
        /// Unlike the Dato setter, this stores the value as given, with no unit conversion.
        /// </summary>
        public void ModificarDato(object value)
        {
            if (!esValidoElValor(value)) throw new ArgumentException();
            dato = value;
        }

        //datoAnterior que es registro
        public Object DatoAnterior
        {
            get { return datoAnterior; }
        }

        public Unidad UnidadBase
        {
            get { return unidadBase; }
        }

        public Unidad UnidadActual
        {
            get { return unidadActual; }
        }

        public String Unidad
        {
            get { return unidadActual.ToString(); }
        }

        public bool EsNuloDato
        {
            get { return Dato == null; }
        }

        //Esto me representa cuantos digitos despues de la coma decimal se pueden mostrar
        //Creo que es mejor devolcer el valroe por defecto que es cero si no esta definida
        public Object Presicion
        {
            get { return (presicion == null) ? 0 : presicion; }
            set
            {
                // The cast accepts only a boxed Int32; any other type throws InvalidCastException.
                presicion = (Int32)value;
            }
        }
        #endregion

        #region Metodos internos de la Variable

        public void SetDato(Object dato)
        {
            this.dato = Utilidades.Clone<object>(dato);
        }

        //Sincroniza la variable
        public override void sincronizar()
        {
            //si antes se toma como registro el dato actual si es editable.
            if(Editable)
                //Sincroniza el dato anterior para la visualizacion sea 
                datoAnterior = Utilidades.Clone<object>(dato);
        }

        //Deshace lo realizado por la variable.... para la copia auxiliar en el momento de abrir.... esto corrige el problema de que todas las variables
        //fueran modificadas, una vez abierta
        public override void deshacer()
        {
            // Restores the last value recorded by sincronizar, and only for editable variables.
            if (Editable)
                //Sincroniza el dato anterior para la visualizacion sea 
                dato = Utilidades.Clone<object>(datoAnterior);
        }

        //Responde si mi variable fue modificada, comparo el anterior con el dato actual, pero ojo solo si es Editable, 
        //y si el dato es distinto de null, debido a q puede ser null, a pesar de que es editable
        public override bool modificada()
        {
            bool result = false;
            // A null dato never counts as modified, even when datoAnterior holds a value.
            if (Editable)
                if (dato != null)
                    result = !(dato.Equals(datoAnterior));	
            
            return result;
        }

        //Hace un cambio de unidad a la que se muestra el usuario
        public override void cambiarUnidades(String formaUnidadTemp, String formaUnidadPres, String formaUnidadVol)
        {
            // Only the displayed unit changes. unidadBase and the stored dato are left as they
            // are.
            unidadActual = FabricaUnidades.Crear(unidadBase,
                                              FabricaUnidades.obtenerUnidad(formaUnidadTemp),
                                              FabricaUnidades.obtenerUnidad(formaUnidadPres),
                                              FabricaUnidades.obtenerUnidad(formaUnidadVol));
        }

        //Vuelve a reasignarle a la variable la unidad base.. esto para la clonacion de las variables.
        public virtual void ReasignarUnidadActual(Unidad unidad)
        {
            this.unidadActual = unidad;
        }

        #endregion

        #region Utilidades para manejo de la Variable

        //Override del objeto y su representacion
        public override string ToString()
        {
            return Grupo.ToString() + "-" + Nombre + "-[" + ((dato == null)?"": dato.ToString()) + "]";
        }

        #endregion
    }
    #endregion
}
