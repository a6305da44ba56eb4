/*
 * Holds a private copy of an alarm configuration as a table of rows, one per channel. Each row is
 * a list whose slot 0 is the channel name, 1 the minimum, 2 the maximum, 3 the state, 4 the unit
 * and 5 the DO activation. Lookups scan the rows for the first one whose name matches; getters
 * throw InvalidOperationException when no row matches, and setters do not check.
 * ActualizarVariable pushes the copied values back into a ConfiguracionAlarma, and Equals compares
 * two copies slot by slot. AlarmasAsociación is a separate list variable built with fixed column
 * headers.
 */
using System;
using System.Collections.Generic;
using Correctoras.src.core.ModelUCV;
using Correctoras.src.core.enums;

namespace Correctoras.src.core
{
    public class AlarmasAsociación : VariableLista
    {
        /// <summary>
        /// The base receives the name, the two constants 1 and 1, the group and five column
        /// headers, of which the second is an empty string.
        /// </summary>
        public AlarmasAsociación(string nombre, Grupo grupo) :
            base(nombre, 1, 1, grupo, new string[]{"Canal","", "Máximo", "Estado","Unidad"})
        {}
    }

    //Esta clase es definida para mayor facilidad al generar el log y no poner directamente el objeto ConfiguracionAlarma
    //ConfigAlarmInternal('ilusion' del ConfiguracionAlarma) = ConfiguracionAlarma
    public class ConfigAlarmInternal
    {
        /// <summary>
        /// Holds one row per item of the source configuration, in the same order. Slots are read by
        /// position, so every accessor relies on the slot indexes staying fixed.
        /// </summary>
        private List<List<object>> config;

        public ConfigAlarmInternal(Correctoras.src.core.ModelUCV.Alarmas.ConfiguracionAlarma configuracion)
        {
            // Each row is copied into a new list, so setters on this object change only the copy
            // and leave configuracion.Items untouched until ActualizarVariable writes values back.
            this.config = new List<List<object>>(); 
            for (int i= 0; i<configuracion.Items.Count; i++)
            {
                List<object> canal = new List<object>();
                foreach(object val in configuracion.Items[i])
                {
                    canal.Add(val);
                }
                this.config.Add(canal);
            }
        }

        /// <summary>
        /// Writes minimum, maximum, unit and DO activation for eight magnitudes into variable; the
        /// state slot is never written back. If a magnitude's name has no row, Minimo throws
        /// InvalidOperationException, and the magnitudes processed before it stay updated.
        /// </summary>
        public void  ActualizarVariable(Correctoras.src.core.ModelUCV.Alarmas.ConfiguracionAlarma variable)
        {
            ActualizarVariable(MagnitudAlarma.Temperatura, variable);
            ActualizarVariable(MagnitudAlarma.Presion, variable);
            ActualizarVariable(MagnitudAlarma.Qstd, variable);
            ActualizarVariable(MagnitudAlarma.Qact, variable);
            ActualizarVariable(MagnitudAlarma.VolDiario, variable);
            ActualizarVariable(MagnitudAlarma.VolHorario, variable);
            ActualizarVariable(MagnitudAlarma.PresAuxiliar, variable);
            ActualizarVariable(MagnitudAlarma.EntradaDI, variable);
        }



        private void ActualizarVariable(MagnitudAlarma magnitud, Correctoras.src.core.ModelUCV.Alarmas.ConfiguracionAlarma variable)
        {
            // The name returned by variable.Magnitud is the key matched against slot 0 of each
            // row, so it must equal the channel name stored there.
            string nombre = variable.Magnitud(magnitud);
            variable.CambiarMinimo(magnitud, Minimo(nombre));
            variable.CambiarMaximo(magnitud, Maximo(nombre));
            variable.CambiarUnidad(magnitud, this.Unidad(nombre));
            variable.CambiarActivacionDO(magnitud, ActivacionDO(nombre));
        }

        public float Minimo(string magnitud)
        {   
            if(!ExisteMagnitud(magnitud)){
                throw new InvalidOperationException();
            }
            // The unboxing cast needs the stored object to be a boxed float; a boxed double or int
            // there throws InvalidCastException.
            return (float)ObtenerDatosMagnitud(magnitud)[1];
        }

        public void Minimo(string magnitud,float v)
        {
            // There is no existence check here: with an unknown name the lookup returns null, and
            // indexing it throws NullReferenceException.
            ObtenerDatosMagnitud(magnitud)[1]=v;
        }

        public float Maximo(string magnitud)
        {
            if (!ExisteMagnitud(magnitud))
            {
                throw new InvalidOperationException();
            }
            return (float)ObtenerDatosMagnitud(magnitud)[2];
        }

        public void Maximo(string magnitud, float v)
        {
            ObtenerDatosMagnitud(magnitud)[2] = v;
        }
    /// Obtiene la unidad de la magnitud parametrizada
    /// <param name="magnitud">"Temperatura","Presion", "Qstd", "Qact", "VolDiario", "VolHorario" </param>
    /// Tambien se puede usar ConfiguracionAlarma.Magnitud(valor del enum Magnitud)
        public void Unidad(string magnitud, string valor)
        {
            ObtenerDatosMagnitud(magnitud)[4] = valor;
        }

        public string Unidad(string magnitud)
        {
            if(!ExisteMagnitud(magnitud)){
                throw new InvalidOperationException();
            }
            // A null slot yields null, while a value that is not a string throws
            // InvalidCastException.
            return (string)ObtenerDatosMagnitud(magnitud)[4];
        }

    /// Obtiene la unidad de la magnitud parametrizada la Accion a realizar por el DO
    /// <param name="magnitud">"Temperatura","Presion", "Qstd", "Qact", "VolDiario", "VolHorario" </param>
    /// Tambien se puede usar ConfiguracionAlarma.Magnitud(valor del enum Magnitud)
        public string ActivacionDO(string magnitud)
        {
            if(!ExisteMagnitud(magnitud)){
                throw new InvalidOperationException();
            }
            // The row needs a sixth value; a row holding only five values makes this index throw
            // ArgumentOutOfRangeException.
            return (string)ObtenerDatosMagnitud(magnitud)[5];
        }

        public void ActivacionDO(string magnitud,string valor)
        {
            ObtenerDatosMagnitud(magnitud)[5] = valor;
        }

        /// <summary>
        /// Obtiene el estado de la magnitud parametrizada
        /// </summary>
        /// <param name="magnitud">"Temperatura","Presion", "Qstd", "Qact", "VolDiario", "VolHorario" </param>
        /// Tambien se puede usar ConfiguracionAlarma.Magnitud(valor del enum Magnitud)
        public string Estado(string magnitud)
        {
            if(!ExisteMagnitud(magnitud)){
                throw new InvalidOperationException();
            }
            return (string)ObtenerDatosMagnitud(magnitud)[3];
        }

        /// <summary>
        /// Runs the full lookup, and the calling getter then runs it again to read the value, so
        /// each getter scans the rows twice.
        /// </summary>
        private bool ExisteMagnitud(string magnitud)
        {
            return (ObtenerDatosMagnitud(magnitud) != null) ;
        }

        private List<object> ObtenerDatosMagnitud(string magnitud)
        {
            List<object> magnitudTemp=null;
            foreach(List<object> canal in this.config)
            {
                // This is string equality against the object in slot 0. It is case-sensitive,
                // matches only when slot 0 holds a string, and throws NullReferenceException for a
                // null magnitud.
                if ( magnitud.Equals(canal[0]))
                {
                    magnitudTemp = canal;
                    break;    
                }                
            }
            return magnitudTemp;
        }

        /// <summary>
        /// Walks the other object's rows and values by position and compares each one with this
        /// object's value at the same indexes, stopping at the first mismatch. Anything that is not
        /// a ConfigAlarmInternal, including null, is unequal. Example: two copies whose only
        /// difference is a maximum of 50 versus 60 return false at slot 2 of that row.
        /// </summary>
        public override bool  Equals(object otro)
        {
            bool toReturn = true;
            ConfigAlarmInternal c = otro as ConfigAlarmInternal;
            if (c != null)
            {
                for (int i = 0; i < c.config.Count; ++i)
                {
                    List<object> aux = c.config[i];
                    for (int j = 0; j < aux.Count; ++j)
                    {
                        // Uses the boxed value's own equality, so a float 1 and a double 1 compare
                        // as not equal.
                        if (!aux[j].Equals(this.config[i][j]))
                        {
                            toReturn = false;
                            break;
                        }
                    }
                    if (!toReturn) break;
                }
            }
            else
            {
                toReturn = false;
            }
            return toReturn;
        }
    }
}
