/*
 * Holds an alarm table of up to eight rows, one per MagnitudAlarma, with columns for magnitude
 * name, minimum, maximum, state, unit text and DO activation, and packs it into bytes. Limits
 * enter through AgregarEntrada converted from each magnitude's base unit into its current unit.
 * They are read and edited by fixed row position, and ToByteArray converts them back to the base
 * unit when packing. The unit pairs all come from one array given to ReasignarUnidadActual, where
 * pressure, auxiliary pressure and the DI row share a pair, as do the two flows and the two
 * volumes. The DI row's unit cell carries its NA/NC polarity, and the DO column packs into one bit
 * per row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelUCV.interfaces;
using Correctoras.src.core.Unidades;

namespace Correctoras.src.core.ModelUCV.Alarmas
{
    public class ConfiguracionAlarma : VariableLista
    {
        #region Constructores

        /// <summary>
        /// Passes the six column headers to VariableLista; every row built by AgregarEntrada
        /// follows this order, so column 1 is Mínimo, 2 Máximo, 3 Estado, 4 Unidad and 5 Activacion
        /// DO, the indices all accessors below use.
        /// </summary>
        public ConfiguracionAlarma(string nombre, Grupo grupo)
            : base(nombre, 1, 1, grupo, new string[] { "Magnitud", "Mínimo", "Máximo", "Estado",
            "Unidad", "Activacion DO" })
        {
            // DI polarity table: ToByteArray writes 0 for NA and 255 for NC, and
            // TraducirEntradaDIUnidad maps a byte back through the same entries.
            valoresPosiblesAlarmaDI = new Dictionary<string, byte>();
            valoresPosiblesAlarmaDI["NA"] = 0;
            valoresPosiblesAlarmaDI["NC"] = 255;
            
            // Activation text to flag; the insertion order matters because ValorConfigDO takes
            // list index 0 as the active text and index 1 as the inactive one.
            valoresPosiblesActivacionDO = new Dictionary<string, bool>();
            valoresPosiblesActivacionDO["Activa"] = true;
            valoresPosiblesActivacionDO["No Activa"] = false;
        }

        /// <summary>
        /// Only this overload creates the eight unit holders that ReasignarUnidadActual,
        /// AgregarEntrada, ObtenerUnidad and ToByteArray dereference; an instance built with the
        /// two-argument constructor alone has them null.
        /// </summary>
        public ConfiguracionAlarma(string nombre, Grupo grupo, Unidad[] unidades)
            : this(nombre, grupo)
        {
            this.configAlarmaTemp = new ConfigAlarmaTemperatura();
            this.configAlarmaPresion = new ConfigAlarmaPresion();
            // Qstd and Qact get separate holders of the same flow type, but ReasignarUnidadActual
            // fills both from the same slots, so they always convert alike.
            this.configAlarmaQstd = new ConfigAlarmaCaudal();
            this.configAlarmaQact = new ConfigAlarmaCaudal();
            this.configAlarmaVolDiario = new ConfigAlarmaVolumen();
            this.configAlarmaVolHorario = new ConfigAlarmaVolumen();
            this.configAlarmaPresionAuxiliar = new ConfigAlarmaPresion();
            // The DI row gets a pressure-type holder and the pressure pair; its current unit only
            // supplies the first Unidad text written by AgregarEntrada, since ObtenerUnidad reads
            // the DI row's cell instead.
            this.configAlarmaEntradaDI = new ConfigAlarmaPresion();

            // Fills every holder right after creation, so the array passed here must already hold
            // all eight slots.
            ReasignarUnidadActual(unidades);
        }

        #endregion

        #region Propiedades

        /// <summary>
        /// Keyed by the NA/NC text kept in the DI row's Unidad cell; the value is the byte
        /// ToByteArray emits for it.
        /// </summary>
        private Dictionary<string, byte> valoresPosiblesAlarmaDI;

        /// <summary>
        /// Builds a new list on each read, so callers can change the list without altering the map.
        /// </summary>
        public List<string> EnumeracionPosiblesUnidadDI 
        {
            get
            {
                List<string> lista = new List<string>();
                lista.AddRange(valoresPosiblesAlarmaDI.Keys);
                return lista;
            }
        }


        /// <summary>
        /// Keyed by the DO text in column 5; the flag decides whether ComponerActivacionDO sets
        /// that row's bit.
        /// </summary>
        private Dictionary<string, bool> valoresPosiblesActivacionDO;

        /// <summary>
        /// A new list on each call; ValorConfigDO relies on the element order, Activa first and No
        /// Activa second.
        /// </summary>
        public List<string> EnumeracionPosiblesActivacionDO
        {
            get
            {
                List<string> lista = new List<string>();
                lista.AddRange(valoresPosiblesActivacionDO.Keys);
                return lista;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// One holder per magnitude, each pairing the base unit the limits are encoded in with the
        /// current unit they are stored and shown in.
        /// </summary>
        private IConfigAlarma configAlarmaPresion;
        private IConfigAlarma configAlarmaTemp;
        private IConfigAlarma configAlarmaQstd;
        private IConfigAlarma configAlarmaQact;
        private IConfigAlarma configAlarmaVolDiario;
        private IConfigAlarma configAlarmaVolHorario;
        private IConfigAlarma configAlarmaPresionAuxiliar;
        private IConfigAlarma configAlarmaEntradaDI;

        /// <summary>
        /// Expects at least eight units as base/current pairs: 0–1 temperature, 2–3 pressure, 4–5
        /// volume, 6–7 flow. A shorter array throws IndexOutOfRangeException partway, after the
        /// earlier holders have been updated. Limits already in the rows are not reconverted here;
        /// ToByteArray converts them from whatever current unit is set when it runs.
        /// </summary>
        public override void ReasignarUnidadActual(Unidad[] unidades)
        {
            this.configAlarmaTemp.AsignarUnidadBase(unidades[0]);
            this.configAlarmaTemp.ReasignarUnidadActual(unidades[1]);
            this.configAlarmaPresion.AsignarUnidadBase(unidades[2]);
            this.configAlarmaPresion.ReasignarUnidadActual(unidades[3]);
            // Both flow magnitudes take slots 6 and 7, after the volume pair in array order but
            // set here before it.
            this.configAlarmaQstd.AsignarUnidadBase(unidades[6]);
            this.configAlarmaQstd.ReasignarUnidadActual(unidades[7]);
            this.configAlarmaQact.AsignarUnidadBase(unidades[6]);
            this.configAlarmaQact.ReasignarUnidadActual(unidades[7]);
            // Daily and hourly volume share slots 4 and 5.
            this.configAlarmaVolDiario.AsignarUnidadBase(unidades[4]);
            this.configAlarmaVolDiario.ReasignarUnidadActual(unidades[5]);
            this.configAlarmaVolHorario.AsignarUnidadBase(unidades[4]);
            this.configAlarmaVolHorario.ReasignarUnidadActual(unidades[5]);
            // Auxiliary pressure and the DI row reuse the pressure pair from slots 2 and 3.
            this.configAlarmaPresionAuxiliar.AsignarUnidadBase(unidades[2]);
            this.configAlarmaPresionAuxiliar.ReasignarUnidadActual(unidades[3]);
            this.configAlarmaEntradaDI.AsignarUnidadBase(unidades[2]);
            this.configAlarmaEntradaDI.ReasignarUnidadActual(unidades[3]);
        }

        /// <summary>
        /// Appends one row, so a row's position is its call order; the accessors read fixed
        /// positions 0 to 7, so entries must be added as Presion, Temperatura, Qstd, Qact,
        /// VolDiario, VolHorario, PresAuxiliar, EntradaDI. minimo and maximo arrive in the base
        /// unit and are stored in the current unit; a magnitude outside the switch is stored
        /// unconverted with an empty unit text.
        /// </summary>
        public void AgregarEntrada(MagnitudAlarma magnitud, float minimo, float maximo,
            string estado, string activacionDO)
        {
            string forma = "";

            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        minimo = (float)FabricaUnidades.Convertir(
                            configAlarmaPresion.UnidadBase, configAlarmaPresion.UnidadActual, minimo);
                        maximo = (float)FabricaUnidades.Convertir(
                            configAlarmaPresion.UnidadBase, configAlarmaPresion.UnidadActual, maximo);
                        // The current unit's short form becomes the row's Unidad text, matching
                        // the unit the converted limits are now in.
                        forma = configAlarmaPresion.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        minimo = (float)FabricaUnidades.Convertir(
                            configAlarmaTemp.UnidadBase, configAlarmaTemp.UnidadActual, minimo);
                        maximo = (float)FabricaUnidades.Convertir(
                            configAlarmaTemp.UnidadBase, configAlarmaTemp.UnidadActual, maximo);
                        forma = configAlarmaTemp.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        minimo = (float)FabricaUnidades.Convertir(
                            configAlarmaQstd.UnidadBase, configAlarmaQstd.UnidadActual, minimo);
                        maximo = (float)FabricaUnidades.Convertir(
                            configAlarmaQstd.UnidadBase, configAlarmaQstd.UnidadActual, maximo);
                        forma = configAlarmaQstd.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        minimo = (float)FabricaUnidades.Convertir(
                            configAlarmaQact.UnidadBase, configAlarmaQact.UnidadActual, minimo);
                        maximo = (float)FabricaUnidades.Convertir(
                            configAlarmaQact.UnidadBase, configAlarmaQact.UnidadActual, maximo);
                        forma = configAlarmaQact.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        minimo = (float)FabricaUnidades.Convertir(
                            configAlarmaVolDiario.UnidadBase, configAlarmaVolDiario.UnidadActual, minimo);
                        maximo = (float)FabricaUnidades.Convertir(
                            configAlarmaVolDiario.UnidadBase, configAlarmaVolDiario.UnidadActual, maximo);
                        forma = configAlarmaVolDiario.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        minimo = (float)FabricaUnidades.Convertir(
                            configAlarmaVolHorario.UnidadBase, configAlarmaVolHorario.UnidadActual, minimo);
                        maximo = (float)FabricaUnidades.Convertir(
                            configAlarmaVolHorario.UnidadBase, configAlarmaVolHorario.UnidadActual, maximo);
                        forma = configAlarmaVolHorario.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        minimo = (float)FabricaUnidades.Convertir(
                            configAlarmaPresionAuxiliar.UnidadBase, configAlarmaPresionAuxiliar.UnidadActual, minimo);
                        maximo = (float)FabricaUnidades.Convertir(
                            configAlarmaPresionAuxiliar.UnidadBase, configAlarmaPresionAuxiliar.UnidadActual, maximo);
                        forma = configAlarmaPresionAuxiliar.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        // The DI row also goes through the pressure conversion, and its Unidad
                        // cell starts as the pressure unit's short form; before ToByteArray it
                        // must be replaced with NA or NC through CambiarUnidad, because that text
                        // is then used as a key in valoresPosiblesAlarmaDI.
                        minimo = (float)FabricaUnidades.Convertir(
                            configAlarmaEntradaDI.UnidadBase, configAlarmaEntradaDI.UnidadActual, minimo);
                        maximo = (float)FabricaUnidades.Convertir(
                            configAlarmaEntradaDI.UnidadBase, configAlarmaEntradaDI.UnidadActual, maximo);
                        forma = configAlarmaEntradaDI.UnidadActual.FormaCorta;
                        break;
                    }
            }

            // Mínimo and Máximo go in as boxed floats, which is what the (float) unboxing casts in
            // Minimo and Maximo require.
            object[] parametros = {
                                      Utilidades.GetEnumDescription(magnitud),
                                      minimo,
                                      maximo,
                                      estado,
                                      forma,
                                      activacionDO
                                  };

            AgregarEntrada(parametros);
        }

        #region Getters & Setters

        /// <summary>
        /// Returns the same description text AgregarEntrada writes in the Magnitud column, computed
        /// from the enum without reading any row.
        /// </summary>
        public string Magnitud(MagnitudAlarma magnitud)
        {
            return Utilidades.GetEnumDescription(magnitud);
        }

        /// <summary>
        /// Reads column 1 of the magnitude's fixed row, in the current unit, and returns 0 for a
        /// magnitude outside the switch. The cast is an unboxing, so the cell must hold a boxed
        /// float, as AgregarEntrada and CambiarMinimo leave it; a string or double there throws
        /// InvalidCastException.
        /// </summary>
        public float Minimo(MagnitudAlarma magnitud)
        {
            float minimo = 0;
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        minimo = (float)Items[0][1];
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        minimo = (float)Items[1][1];
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        minimo = (float)Items[2][1];
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        minimo = (float)Items[3][1];
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        minimo = (float)Items[4][1];
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        minimo = (float)Items[5][1];
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        minimo = (float)Items[6][1];
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        minimo = (float)Items[7][1];
                        break;
                    }
            }
            return minimo;
        }

        /// <summary>
        /// Writes the value into column 1 as given, taken to be in the current unit with no
        /// conversion; ToByteArray later converts it to the base unit. A magnitude outside the
        /// switch changes nothing.
        /// </summary>
        public void CambiarMinimo(MagnitudAlarma magnitud, float valor)
        {
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        Items[0][1] = valor;
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        Items[1][1] = valor;
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        Items[2][1] = valor;
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        Items[3][1] = valor;
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        Items[4][1] = valor;
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        Items[5][1] = valor;
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        Items[6][1] = valor;
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        Items[7][1] = valor;
                        break;
                    }
            }
        }

        /// <summary>
        /// Same pattern as Minimo on column 2: current unit, boxed float required, 0 for a
        /// magnitude outside the switch.
        /// </summary>
        public float Maximo(MagnitudAlarma magnitud)
        {
            float maximo = 0;
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        maximo = (float)Items[0][2];
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        maximo = (float)Items[1][2];
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        maximo = (float)Items[2][2];
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        maximo = (float)Items[3][2];
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        maximo = (float)Items[4][2];
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        maximo = (float)Items[5][2];
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        maximo = (float)Items[6][2];
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        maximo = (float)Items[7][2];
                        break;
                    }
            }
            return maximo;
        }

        /// <summary>
        /// Writes column 2 unconverted, in the current unit, like CambiarMinimo does for column 1.
        /// </summary>
        public void CambiarMaximo(MagnitudAlarma magnitud, float valor)
        {
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        Items[0][2] = valor;
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        Items[1][2] = valor;
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        Items[2][2] = valor;
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        Items[3][2] = valor;
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        Items[4][2] = valor;
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        Items[5][2] = valor;
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        Items[6][2] = valor;
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        Items[7][2] = valor;
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns column 3 as text; Convert.ToString gives an empty string for a null cell, and a
        /// magnitude outside the switch also yields an empty string. This column is not part of
        /// ToByteArray's output.
        /// </summary>
        public string Estado(MagnitudAlarma magnitud)
        {
            string estado = "";
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        estado = Convert.ToString(Items[0][3]);
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        estado = Convert.ToString(Items[1][3]);
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        estado = Convert.ToString(Items[2][3]);
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        estado = Convert.ToString(Items[3][3]);
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        estado = Convert.ToString(Items[4][3]);
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        estado = Convert.ToString(Items[5][3]);
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        estado = Convert.ToString(Items[6][3]);
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        estado = Convert.ToString(Items[7][3]);
                        break;
                    }
            }
            return estado;
        }

        /// <summary>
        /// Stores the state text in column 3 without checking it against any set of values.
        /// </summary>
        public void CambiarEstado(MagnitudAlarma magnitud, string valor)
        {
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        Items[0][3] = valor;
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        Items[1][3] = valor;
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        Items[2][3] = valor;
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        Items[3][3] = valor;
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        Items[4][3] = valor;
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        Items[5][3] = valor;
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        Items[6][3] = valor;
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        Items[7][3] = valor;
                        break;
                    }
            }
        }

        /// <summary>
        /// For the seven measured magnitudes this returns the holder's current unit, not the row's
        /// Unidad cell, so text written there by CambiarUnidad does not show up here. Only
        /// EntradaDI returns its cell, which ToByteArray treats as the NA/NC polarity.
        /// </summary>
        public string ObtenerUnidad(MagnitudAlarma magnitud)
        {
            string unidad = "";
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        unidad = configAlarmaPresion.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        unidad = configAlarmaTemp.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        unidad = configAlarmaQstd.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        unidad = configAlarmaQact.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        unidad = configAlarmaVolDiario.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        unidad = configAlarmaVolHorario.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        unidad = configAlarmaPresionAuxiliar.UnidadActual.FormaCorta;
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        unidad = Convert.ToString(Items[7][4]);
                        break;
                    }
            }
            return unidad;
        }

        /// <summary>
        /// Returns column 5 as text, empty for a null cell or a magnitude outside the switch;
        /// ComponerActivacionDO looks this text up in valoresPosiblesActivacionDO, so an empty or
        /// unknown value makes it throw KeyNotFoundException.
        /// </summary>
        public string ActivacionDO(MagnitudAlarma magnitud)
        {
            string estado = "";
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        estado = Convert.ToString(Items[0][5]);
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        estado = Convert.ToString(Items[1][5]);
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        estado = Convert.ToString(Items[2][5]);
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        estado = Convert.ToString(Items[3][5]);
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        estado = Convert.ToString(Items[4][5]);
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        estado = Convert.ToString(Items[5][5]);
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        estado = Convert.ToString(Items[6][5]);
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        estado = Convert.ToString(Items[7][5]);
                        break;
                    }
            }
            return estado;
        }

        /// <summary>
        /// Stores the text unchecked; for encoding it must be one of the keys listed by
        /// EnumeracionPosiblesActivacionDO, Activa or No Activa.
        /// </summary>
        public void CambiarActivacionDO(MagnitudAlarma magnitud, string valor)
        {
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        Items[0][5] = valor;
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        Items[1][5] = valor;
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        Items[2][5] = valor;
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        Items[3][5] = valor;
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        Items[4][5] = valor;
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        Items[5][5] = valor;
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        Items[6][5] = valor;
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        Items[7][5] = valor;
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes column 4 directly. For EntradaDI this sets the NA/NC text that ToByteArray
        /// encodes; for the other magnitudes it changes only the cell, while ObtenerUnidad and all
        /// conversions keep using the holders' units.
        /// </summary>
        public void CambiarUnidad(MagnitudAlarma magnitud, string valor)
        {
            switch (magnitud)
            {
                case MagnitudAlarma.Presion:
                    {
                        Items[0][4] = valor;
                        break;
                    }
                case MagnitudAlarma.Temperatura:
                    {
                        Items[1][4] = valor;
                        break;
                    }
                case MagnitudAlarma.Qstd:
                    {
                        Items[2][4] = valor;
                        break;
                    }
                case MagnitudAlarma.Qact:
                    {
                        Items[3][4] = valor;
                        break;
                    }
                case MagnitudAlarma.VolDiario:
                    {
                        Items[4][4] = valor;
                        break;
                    }
                case MagnitudAlarma.VolHorario:
                    {
                        Items[5][4] = valor;
                        break;
                    }
                case MagnitudAlarma.PresAuxiliar:
                    {
                        Items[6][4] = valor;
                        break;
                    }
                case MagnitudAlarma.EntradaDI:
                    {
                        Items[7][4] = valor;
                        break;
                    }
            }
        }
#endregion

        #region Métodos Encodificacion y desencodificacion

        /// <summary>
        /// Indica si una variable del byte de encendido de salidas DO
        /// de la correctora se encuentra activa. Cada bit identifica
        /// la activación de una variable determinada.
        /// </summary>
        /// <param name="variable">Número de la variable que se
        /// buscará en el byte activacionDO; 0 = Primer Bit</param>
        /// <param name="configuracionDO">Byte donde se encuentran
        /// las configuraciones de activación de salidas DO de la
        /// correctora</param>
        /// <returns>True/flase dependiendo si la variable se encuentra
        /// activa o no</returns>
        protected bool EstaActivaDO(int variable, byte configuracionDO)
        {
            byte mascara;
            bool retorno;
            // Variable 0 gives mask 0x80 and variable 2 gives 0x20; with configuracionDO 0xA0
            // (10100000), variable 2 reads active and variable 1 (0x40) does not. Values 8 to 31
            // shift the mask down to 0, so they always read inactive.
            mascara = (byte)(128 >> variable);
            retorno = ((byte)(configuracionDO & mascara)) != 0;
            return retorno;
        }

        /// <summary>
        /// Decodes one bit into the text ComponerActivacionDO encodes back: No Activa (list index
        /// 1) unless the bit is set, then Activa (index 0). For example, variable 0 with 0x80 gives
        /// Activa, and with 0x7F gives No Activa.
        /// </summary>
        public string ValorConfigDO(int variable, byte configuracionDO)
        {
            string retorno = EnumeracionPosiblesActivacionDO[1];
            if (EstaActivaDO(variable, configuracionDO))
            {
                retorno = EnumeracionPosiblesActivacionDO[0];
            }

            return retorno;
        }

        #endregion

        /// <summary>
        /// Returns the first key whose byte equals valor: 0 gives NA, 255 gives NC, and any other
        /// byte, such as 1, falls back to NC.
        /// </summary>
        public string TraducirEntradaDIUnidad(byte valor)
        {
            string resultado = "NC";
            foreach (string key in valoresPosiblesAlarmaDI.Keys)
            {
                if (valor == valoresPosiblesAlarmaDI[key])
                {
                    resultado = key;
                    break;
                }
            }
            return resultado;
        }

        /// <summary>
        /// Builds a new ConfigAlarmInternal from this instance on every call.
        /// </summary>
        public ConfigAlarmInternal ConfiguracionActual()
        {
            return new ConfigAlarmInternal(this);
        }

        /// <summary>
        /// Output layout: the minimum of every row except the last, then the maximum of the same
        /// rows, each converted from the current unit back to the base unit and written through
        /// Utilidades.GetBytes, followed by the DI polarity byte and the DO bit byte. With eight
        /// rows that is seven minimums, seven maximums and two trailing bytes. The culture set at
        /// the start stays on the calling thread after return and affects its later formatting and
        /// parsing.
        /// </summary>
        public override byte[] ToByteArray()
        {
            //Establece el formato de moneda, días de la semana y de numeros
            System.Threading.Thread.CurrentThread.CurrentCulture =
                new System.Globalization.CultureInfo("es-US");

            List<byte> bytes = new List<byte>();

            //Los parámetros minimos y maximos de cada alarma
            for (int i = 1; i < 3; i++)
            {
                // j stops before the last row, so with eight rows EntradaDI (row 7) contributes no
                // limits; the outer pass picks column 1 first and column 2 second, which is why
                // all minimums come before all maximums.
                for (int j = 0; j < this.Items.Count - 1; j++)
                {
                    // The NoUnidad defaults remain only for a row position that the switch below
                    // does not list.
                    Unidad unidadBase = new NoUnidad();
                    Unidad unidadActual = new NoUnidad();

                    // The cast treats the row position as a MagnitudAlarma value, so the unit pair
                    // picked fits the row only while the enum values follow the row order used by
                    // the accessors.
                    MagnitudAlarma tipoAlarma = (MagnitudAlarma)j;

                    switch (tipoAlarma)
                    {
                        case MagnitudAlarma.Presion:
                            {
                                unidadBase = configAlarmaPresion.UnidadBase;
                                unidadActual = configAlarmaPresion.UnidadActual;
                                break;
                            }
                        case MagnitudAlarma.Temperatura:
                            {
                                unidadBase = configAlarmaTemp.UnidadBase;
                                unidadActual = configAlarmaTemp.UnidadActual;
                                break;
                            }
                        case MagnitudAlarma.Qstd:
                            {
                                unidadBase = configAlarmaQstd.UnidadBase;
                                unidadActual = configAlarmaQstd.UnidadActual;
                                break;
                            }
                        case MagnitudAlarma.Qact:
                            {
                                unidadBase = configAlarmaQact.UnidadBase;
                                unidadActual = configAlarmaQact.UnidadActual;
                                break;
                            }
                        case MagnitudAlarma.VolDiario:
                            {
                                unidadBase = configAlarmaVolDiario.UnidadBase;
                                unidadActual = configAlarmaVolDiario.UnidadActual;
                                break;
                            }
                        case MagnitudAlarma.VolHorario:
                            {
                                unidadBase = configAlarmaVolHorario.UnidadBase;
                                unidadActual = configAlarmaVolHorario.UnidadActual;
                                break;
                            }
                        case MagnitudAlarma.PresAuxiliar:
                            {
                                unidadBase = configAlarmaPresionAuxiliar.UnidadBase;
                                unidadActual = configAlarmaPresionAuxiliar.UnidadActual;
                                break;
                            }
                    }

                    // Goes through ToString so the cell may hold a float or its text; commas are
                    // turned into dots, and the text is parsed under the culture set at the start
                    // of the method.
                    float valorConvertido = Convert.ToSingle(Items[j][i].ToString().Replace(',', '.'));
                    // Converts current unit to base unit, the reverse of the conversion
                    // AgregarEntrada applied.
                    valorConvertido = (float)FabricaUnidades.Convertir(
                        unidadActual, unidadBase, valorConvertido);
                    foreach (byte valor in Utilidades.GetBytes(valorConvertido))
                    {
                        bytes.Add(valor);
                    }
                }
            }

            //El estado del DI
            string estadoDI = ObtenerUnidad(MagnitudAlarma.EntradaDI);
            // The DI row's Unidad cell is the key; any text other than NA or NC throws
            // KeyNotFoundException, so CambiarUnidad must already have replaced the pressure unit
            // text that AgregarEntrada put there.
            bytes.Add(valoresPosiblesAlarmaDI[estadoDI]);

            //Los tipos de DO
            bytes.Add(ComponerActivacionDO());

            return bytes.ToArray();
        }

        /// <summary>
        /// Packs column 5 of every row into one byte, with row i on bit 0x80 &gt;&gt; i, the
        /// inverse of EstaActivaDO. Example: rows 0 and 2 Activa and the rest No Activa give 0x80 |
        /// 0x20 = 0xA0, and EntradaDI at row 7 uses bit 0x01.
        /// </summary>
        private byte ComponerActivacionDO()
        {
            byte componer = 0;
            byte mascara = 0x80; //10000000
            for (int i = 0; i < this.Items.Count; i++)
            {
                string activacion = ActivacionDO((MagnitudAlarma)i);
                byte bit = 0;
                if (valoresPosiblesActivacionDO[activacion] == true)
                {
                    // Rows past the eighth shift the mask to 0 and add nothing to the byte.
                    bit = (byte)(mascara >> i);
                    componer |= bit;
                }
            }

            return componer;
        }
#endregion
    }
}
