/*
 * Defines the abstract base for a device driver that talks to the device over a serial connection
 * (ConexionSerie). Subclasses build a tree of facilities, groups and variables from
 * backslash-separated identifiers, and register numbered functions whose parameters are variables
 * in that tree. ejecutarFuncion builds a request frame and hands it to the connection. The
 * connection's Received, ReceivedOk, Error and Retry events come back through FinalFuncion,
 * FinalFuncionOk, ConnectionError and RequestRetries, which run the handlers registered per
 * function number or call the public callbacks. The variable tree can be saved to XML and loaded
 * back, after checking that the file's structure matches the tree in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Xml;
using Correctoras.src.core.Unidades;
using Correctoras.src.core.enums;
using System.IO;

namespace Correctoras.src.core
{
    public abstract class Correctora
    {
        /// <summary>
        /// Captures Environment.CurrentDirectory on the first call and caches it in appDir, so a
        /// later change of the process working directory is not seen by later calls.
        /// </summary>
        public static DirectoryInfo appDirectory()
        {
            if (appDir == null) appDir = new DirectoryInfo(Environment.CurrentDirectory);
            return appDir;
        }
        public const string DECIMAL_SEPARATOR = ".";

        /// <summary>
        /// Null until appDirectory is first called.
        /// </summary>
        private static DirectoryInfo appDir = null;

        public delegate void ErrorReporteAuditable(Correctora c);
        public delegate void ComienzoReporteAuditable(Correctora c);
        public delegate void FinReporteAuditable(Correctora c);
        public delegate void PrimerLogin(Correctora c);
        public delegate void EventoDeHistorico();

        /// <summary>
        /// GuardarConfiguracion writes these four version numbers as the major, minor, build and
        /// revision attributes of the root element.
        /// </summary>
        public abstract int major();
        public abstract int minor();
        public abstract int build();
        public abstract int revision();
        public abstract float firmware();

        public abstract float fecha();
        public abstract void cambiarFecha(float f);

        public abstract float hora();
        public abstract void cambiarHora(float f);
        public abstract DateTime fechaHora();

        public abstract float noNormalizado();
        public abstract Grupo cromatografia();

        /// <summary>
        /// Reading and writing the whole configuration default to LRC framing, the same default
        /// that ejecutarFuncion and login use.
        /// </summary>
        public abstract void leerTodaConfiguracion(TipoValidTrama valTipo = TipoValidTrama.LRC);

        public abstract void asignarUnidadesBasesDeMedidaConfiguradas(Unidad temperatura, Unidad presion, Unidad volumen);
        public abstract void asignarUnidadesActualesDeMedidaConfiguradas(Unidad temperatura, Unidad presion, Unidad volumen);


        public abstract void escribirTodaConfiguracion(bool escribirCalibs, TipoValidTrama valTipo = TipoValidTrama.LRC);

        /// <summary>
        /// The constructor sets base and current units to Celsius for temperature, bar for pressure
        /// and cubic metres for volume. These getters only expose the protected fields, which
        /// subclasses may replace.
        /// </summary>
        public Unidad UnidadTempBase
        {
            get { return unidadTempBase; }
        }
        public Unidad UnidadTempActual
        {
            get { return unidadTempActual; }
        }
        public Unidad UnidadPresionBase
        {
            get { return unidadPresionBase; }
        }
        public Unidad UnidadPresionActual
        {
            get { return unidadPresionActual; }
        }
        public Unidad UnidadVolumenBase
        {
            get { return unidadVolumenBase; }
        }
        public Unidad UnidadVolumenActual
        {
            get { return unidadVolumenActual; }
        }


        // Cada correctora agrega sus variables
        protected abstract void agregarVariables();
        // Cada correctora agrega las funciones que le permitiran interactuar con ella
        protected abstract void agregarFunciones();
        // Definir que funciones se despachan a grupos de datos descargados
        protected abstract void asignarDescargaEnviarAGrupos();
        // Devuelve si esta ejecutandose una descarga de datos historicos
        public abstract bool estoyDescargandoHistoricos();
        /// <summary>
        /// Ocupada and cancelarTareasPendientes use estoyDescargandoHistoricos and
        /// cancelarDescargaHistorico to detect and stop a running historic download.
        /// </summary>
        public abstract void cancelarDescargaHistorico();
        public abstract bool leerRegistrosHistoricosDiarios(Int16 desde, Int16 hasta);
        public abstract bool leerRegistrosHistoricosHorarios(Int16 desde, Int16 hasta);

        //Login
        public abstract void agregarFuncionDeLogin();
        public abstract void login(string password, TipoValidTrama valTipo = TipoValidTrama.LRC);


        /// <summary>
        /// Selects the branch FinalFuncion uses to validate responses, and is the framing type that
        /// ejecutarFuncion passes to conn.Enviar. The constructor sets it from validTipo.
        /// </summary>
        public TipoValidTrama TipoValidacionTrama
        {
            get;
            set;
        }

        /// <summary>
        /// Flow units are volume per hour, built from the volume unit objects created just above.
        /// Replacing unidadVolumenBase or unidadVolumenActual later therefore does not change the
        /// flow units. The four connection events are subscribed before anything can be sent, so
        /// every response, error and retry is routed to this instance. The instance starts logged
        /// out with SecurityRole.Invalido, a read timeout of 20000 and a write timeout of 30000.
        /// These numbers are in whatever unit ConexionSerie.Enviar expects.
        /// </summary>
        public Correctora(string com, int baudRate, int dataBit, Parity parity, StopBits stop, bool trabajarSinConexion, TipoValidTrama validTipo = TipoValidTrama.LRC)
        {
            unidadTempBase = new Celcius();
            unidadTempActual = new Celcius();
            unidadPresionBase = new Bar();
            unidadPresionActual = new Bar();
            unidadVolumenBase = new Metro3();
            unidadVolumenActual = new Metro3();
            unidadCaudalBase = new UnidadCociente(unidadVolumenBase, new Horas());
            unidadCaudalActual = new UnidadCociente(unidadVolumenActual, new Horas());
            grupoFuncionesInvalido = false;
            conn = new ConexionSerie(com, baudRate, dataBit, parity, stop);
            conn.ReceivedOk += new ConexionSerie.RecivedRightData(FinalFuncionOk);
            conn.Received += new ConexionSerie.DataRecived(FinalFuncion);
            conn.Error += new ConexionSerie.ErrorHappened(ConnectionError);
            conn.Retry += new ConexionSerie.Resent(RequestRetries);
            facilidades = new List<Facilidad>();
            funciones = new List<Funcion>();
            ManejadorFuncion = new SortedList<byte, List<FuncionHandler>>();
            AntesDeEjecFuncion = new SortedList<byte, List<BeforeExecFuncHandler>>();
            DespuesDeEjecFuncion = new SortedList<byte, List<AfterExecFuncHandler>>();

            logged = false;
            securityRole = SecurityRole.Invalido;

            timeOutLectura = 20000;
            timeOutEscritura = 30000;
            this.trabajarSinConexion = trabajarSinConexion;
            this.TipoValidacionTrama = validTipo;
        }

        // Setea edicion de todas las variables a falso
        public void deshabilitarEdicionVariables()
        {
            // Walks every facility, group and variable and sets Editable to false. Nothing in this
            // method turns editing back on.
            foreach (Facilidad f in Facilidades)
            {
                foreach (Grupo g in f.Grupos)
                {
                    foreach (Variable v in g.Variables)
                    {
                        v.Editable = false;
                    }
                }
            }
        }
        // Sincroniza los datos almacenados en todas las variables cuyo valor se encuentra obsoleto
        public virtual void forzarSincronizacion()
        {
            // Calls sincronizar on each variable in the whole tree. Whether a given variable is
            // actually refreshed is decided inside sincronizar.
            foreach (Facilidad f in Facilidades)
            {
                foreach (Grupo g in f.Grupos)
                {
                    foreach (Variable v in g.Variables)
                    {
                        v.sincronizar();
                    }
                }
            }
        }


        #region COMPORTAMIENTO DE LA CORRECTORA EN CONECCIONES / DESCONECCIONES

        // Metodo para conectarse por defecto con Puerto seteado al inicio
        public virtual void conectar()
        {
            // Reconnects using the port identifier the connection was created with.
            conn.conectar(conn.PuertoIdentificacion);
        }
        // Metodo para conectarse por defecto con Puerto espesificado como parametro
        public virtual void conectar(string com)
        {
            conn.conectar(com);
        }

        /// <summary>
        /// Any SystemException from conn.desconectar reaches the caller. desloguear clears the
        /// login flag before calling this, so the instance counts as logged out even when the
        /// disconnect fails.
        /// </summary>
        public virtual void desconectar()
        {
            try
            {
                conn.desconectar();
            }
            catch (System.SystemException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The historic download is cancelled before the connection's queued tasks are discarded.
        /// The estoyDescargandoHistoricos guard means cancelarDescargaHistorico runs only while a
        /// download is active.
        /// </summary>
        public void cancelarTareasPendientes()
        {
            // Cancelar descarga de historicos
            if (estoyDescargandoHistoricos()) cancelarDescargaHistorico();

            conn.descartarTareas();
        }

        /// <summary>
        /// FinalFuncion sets this when an LRC response has the wrong length or a handler throws
        /// under CRC16. ConnectionError reads it to choose which callback to raise.
        /// </summary>
        protected bool GrupoFuncionesInvalido
        {
            get
            {
                return grupoFuncionesInvalido;
            }
            set
            {
                grupoFuncionesInvalido = value;
            }
        }

        // /////////////////////////////////////////////////
        // Normalizar por metodo 2 (Recalcular las fracciones en base a lo que tengo hasta el momento)
        // /////////////////////////////////////////////////
        public virtual void forzarNormalizacion()
        {
            // The base implementation always throws InvalidProgramException, so this can be used
            // only on subclasses that override it.
            throw new InvalidProgramException();
        }

        // /////////////////////////////////////////////////
        // Normalizar por metodo 3 (Tomando la fraccion de Metano y poniendo todo lo demas en cero
        // /////////////////////////////////////////////////
        public virtual void normalizarPorMetano()
        {
            // As with forzarNormalizacion, the base version always throws InvalidProgramException,
            // so a subclass must override it before it can be called.
            throw new InvalidProgramException();
        }

        #endregion

        /// <summary>
        /// Passes through the statistics kept by the serial connection, reached via the private
        /// Conexion property.
        /// </summary>
        public Estadistica EstadisticaConexion
        {
            get { return Conexion.EstadisticaConexion; }
        }


        /// <summary>
        /// Accepts a total within 0.001 of 100, bounds included. For example 99.9995 and 100.001
        /// pass, while 99.998 and 100.002 fail.
        /// </summary>
        public bool estaNormalizadaCroma(float noNormalizado)
        {
            return noNormalizado >= 99.999f && noNormalizado <= 100.001f;
        }

        /// <summary>
        /// The flag is cleared first, so HayUsuarioLogueado reports false even if desconectar
        /// throws.
        /// </summary>
        public void desloguear()
        {
            logged = false;
            this.desconectar();
        }


        public int TimeOutEscritura
        {
            get
            {
                return timeOutEscritura;
            }
            set
            {
                timeOutEscritura = value;
            }
        }
        /// <summary>
        /// The shorter ejecutarFuncion overloads pass this value on as the timeout. Its starting
        /// value is 20000.
        /// </summary>
        public int TimeOutLectura
        {
            get
            {
                return timeOutLectura;
            }
            set
            {
                timeOutLectura = value;
            }
        }

        /// <summary>
        /// Initialised to SecurityRole.Invalido in the constructor.
        /// </summary>
        protected SecurityRole securityRole;

        /// <summary>
        /// Based on the connection's ServicioActivo flag, whereas Conectada reads PuertoAbierto.
        /// </summary>
        public bool estaDesconectado()
        {
            return !conn.ServicioActivo;
        }

        #region Metodos para conectarse a parametros por identificador

        /// <summary>
        /// Runs on the connection's Error event. If FinalFuncion flagged a response as invalid and
        /// GrupoFuncionInvalido is assigned, only that callback runs. Otherwise ErrorConeccion runs
        /// if assigned. The response bytes are not used.
        /// </summary>
        private void ConnectionError(byte[] response)
        {
            if (GrupoFuncionesInvalido && GrupoFuncionInvalido != null)
            {
                GrupoFuncionInvalido();
            }
            else
            {
                if (ErrorConeccion != null) ErrorConeccion();
            }
        }

        /// <summary>
        /// The first byte of the resent request is the function number, because ejecutarFuncion
        /// always puts it first in the frame. It is forwarded together with the retry count.
        /// </summary>
        private void RequestRetries(byte[] request, int retries)
        {
            if (OnRequestRetry != null) OnRequestRetry(request[0],retries);
        }

        /// <summary>
        /// These are public delegate fields, not events, so callers assign them directly. A null
        /// field means the notification is skipped.
        /// </summary>
        public ConnectionErrorHandler ErrorConeccion;
        public FunctionGroupInvalid GrupoFuncionInvalido; 
        public RequestResent OnRequestRetry;

        #endregion

        #region Metodos para agregar variables validadas
      
        // Agrega una variable SIMPLE
        protected VariableSimple agregarVarSimple(string identificador, bool editable = false, string unidad = "", object valor = null, string descripcion = "", int? longitudDato = null, TipoValidExpresion regExpresion = TipoValidExpresion.Ninguna)
        {
            Variable var = null;
            // The identifier must have the form facility\group\variable. Any other number of
            // parts, such as "Fac\Var", returns null. A missing facility is created and
            // registered, the group is obtained through obtenerGrupo, and a name already present
            // in the group also returns null, so callers must check the result.
            string[] ids = explotarIdentificador(identificador);

            if (ids.Length == 3)
            {
                Facilidad f = obtenerFacilidad(ids[0]);
                Grupo g = obtenerGrupo(ids[1], f);

                if (!g.existeVariable(ids[2]))
                {
                    var = new VariableSimple(ids[2], editable, g, unidad, valor, descripcion, longitudDato, regExpresion);
                }
                else
                    var = null;
            }

            return var as VariableSimple;
        }

        /// <summary>
        /// Same path rules as the other overload. The minimum, maximum and invalid values are
        /// handed to the VariableSimple constructor.
        /// </summary>
        protected VariableSimple agregarVarSimple(string identificador, bool editable, string unidad, object valor, object datoMinimo, object datoMaximo, object[] datosInvalidos = null, string descripcion="", int? longitudDato = null, TipoValidExpresion regExpresion = TipoValidExpresion.Ninguna)
        {
            Variable var = null; 
            string[] ids = explotarIdentificador(identificador);
            if (ids.Length == 3)
            {
                Facilidad f = obtenerFacilidad(ids[0]);
                Grupo g = obtenerGrupo(ids[1], f);
                if (!g.existeVariable(ids[2]))
                {
                    var = new VariableSimple(ids[2], editable, g, unidad, valor, datoMinimo, datoMaximo, datosInvalidos, descripcion, longitudDato, regExpresion);
                }
                else
                {
                    var = null;
                }
   
            }
            return var as VariableSimple;
        }

        // Agrega una variable LISTA
        protected Variable agregarVariableLista(string identificador, bool editable, Int16 eventos , Int16 paginas, string[] columnas)
        {
            // Same path rules as agregarVarSimple, but it creates a VariableLista with the given
            // event count per page and page count. Editable is set after construction.
            Variable var = null;
            string[] ids = explotarIdentificador(identificador);

            if (ids.Length == 3)
            {
                Facilidad f = obtenerFacilidad(ids[0]);
                Grupo g = obtenerGrupo(ids[1], f);

                if (!g.existeVariable(ids[2]))
                {
                    var = new VariableLista(ids[2], eventos, paginas, g, columnas);
                    var.Editable = editable;
                }
                else
                    var = null;
            }

            return var;
        }

        // Para agregar una variable de varias entradas
        protected Variable agregarVariableHistorico(string identificador, Int16 entradas, string[] columnas)
        {
            // Creates a VariableLista with one page that is not editable. esVariableHistorico
            // recognises historic variables by exactly this pair of properties.
            Variable var = null;
            string[] ids = explotarIdentificador(identificador);

            if (ids.Length == 3)
            {
                Facilidad f = obtenerFacilidad(ids[0]);
                Grupo g = obtenerGrupo(ids[1], f);

                if (!g.existeVariable(ids[2]))
                {
                    var = new VariableLista(ids[2], entradas, 1, g, columnas);
                    var.Editable = false;
                }
                else
                    var = null;
            }

            return var;
        }
        // Para agregar una variable INTERNA con sólo identificador
        protected Variable agregarVariableInterna(string identificador)
        {
            // Creates a non-editable VariableSimple with no unit, value or description. It also
            // sets Interno on the whole group, so the flag applies to the group rather than to one
            // variable.
            Variable var = null;
            string[] ids = explotarIdentificador(identificador);

            if (ids.Length == 3)
            {
                Facilidad f = obtenerFacilidad(ids[0]);
                Grupo g = obtenerGrupo(ids[1], f);

                if (!g.existeVariable(ids[2]))
                {
                    var = new VariableSimple(ids[2], false, g, "", null, "", null, TipoValidExpresion.Ninguna);
                    g.Interno = true;
                }
                else
                    var = null;
            }

            return var;
        }

        // Para agregar una variable INTERNA con expresiones
        protected Variable agregarVariableInterna(string identificador, TipoValidExpresion tipoValidExpresion)
        {
            // Identical to the overload above, except that the given validation expression is
            // passed to VariableSimple.
            Variable var = null;
            string[] ids = explotarIdentificador(identificador);

            if (ids.Length == 3)
            {
                Facilidad f = obtenerFacilidad(ids[0]);
                Grupo g = obtenerGrupo(ids[1], f);

                if (!g.existeVariable(ids[2]))
                {
                    var = new VariableSimple(ids[2], false, g, "", null, "", null, tipoValidExpresion);
                    g.Interno = true;
                }
                else
                    var = null;
            }

            return var;
        }

        // Dice si una variable es un historico
        public bool esVariableHistorico( Variable v )
        {
            // Returns true only for a VariableLista with one page that is not editable, which is
            // what agregarVariableHistorico builds. A list added through agregarVariableLista with
            // one page and editable false also counts. A VariableSimple gives false.
            bool r = false;
            VariableLista var = v as VariableLista;
            if (var != null)
            {
                r = (var.PaginasTotales == 1 && !var.Editable);
            }
            return r;
        }
        #endregion

        #region Metodos para el manejo de funciones

        // Para agregar una funcion
        protected Funcion crearFuncion(byte numero, int longRespuesta, params Variable[] parametros)
        {
            // Returns null if any parameter is not found in the tree by its facility, group and
            // name path. The new Funcion is not stored here; callers register it with
            // agregarFuncion.
            bool hayVariableInexistente = false;
            Funcion funcion = null;
            foreach (Variable v in parametros)
            {
                if (!existeVariable(v))
                    hayVariableInexistente = true;
            }
            if (!hayVariableInexistente)
            {
                funcion = new Funcion(numero, longRespuesta, parametros);
            }
            return funcion;
        }
        /// <summary>
        /// Creates a function with no parameters, so its request frame is just the number plus the
        /// checksum.
        /// </summary>
        protected Funcion crearFuncion(byte numero, int longRespuesta)
        {
            return crearFuncion(numero, longRespuesta, new Variable[0]);
        }

        // Chequea si existe una funcion con el numero
        protected bool existeFuncion(byte numero)
        {
            // Linear search by number over the registered functions.
            return funciones.Exists(f => f.Numero == numero);
        }
        // Agrega una funcion al grupo de funciones
        protected void agregarFuncion(Funcion f)
        {
            // No duplicate check is made. If two functions share a number, funcion, existeFuncion
            // and FinalFuncion all see the first one List.Find returns.
            funciones.Add(f);
        }
        protected void quitarFuncion(byte f)
        {
            // Removes the first function registered with that number.
            if (existeFuncion(f)) funciones.Remove(funcion(f));
        }
        // Devuelve la funcion cuyo numero es el parametro
        protected Funcion funcion(byte numero)
        {
            // Returns null when no function has that number. ejecutarFuncion and FinalFuncion
            // depend on a match existing.
            return funciones.Find(f => f.Numero == numero);
        }

        /// <summary>
        /// The list for a number is created on first use. Handlers run in the order they were
        /// added, and a handler added twice runs twice.
        /// </summary>
        public void agregarManejadorFuncion(byte numero, FuncionHandler handler)
        {
            bool existe = false;
            foreach (byte b in ManejadorFuncion.Keys)
                if (b == numero)
                {
                    existe = true;
                    break;
                }
            if (!existe) ManejadorFuncion.Add(numero, new List<FuncionHandler>());

            List<FuncionHandler> ls = ManejadorFuncion[numero];
            ls.Add(handler);

            ManejadorFuncion[numero] = ls;
        }

        /// <summary>
        /// Does nothing when the number has no list. It removes only the first occurrence of the
        /// handler and leaves an empty list in place.
        /// </summary>
        public void quitarManejadorFuncion(byte numero, FuncionHandler handler)
        {
            foreach (byte b in ManejadorFuncion.Keys)
                if (b == numero)
                {
                    List<FuncionHandler> ls = new List<FuncionHandler>();
                    ManejadorFuncion.TryGetValue(numero, out ls);
                    ls.Remove(handler);
                    return;
                }
        }

        /// <summary>
        /// FinalFuncion calls this with the received response. It runs the handlers for the number
        /// in order and stops as soon as the connection service is no longer active. The result is
        /// false if any handler that ran returned false, and true when none are registered.
        /// Example: handlers returning true, false and true all run, and the result is false.
        /// </summary>
        protected bool ejecutarManejadorsFuncion(byte numero, byte[] respuesta)
        {
            bool r = true;
            if (ManejadorFuncion.ContainsKey(numero))
            {
                foreach (FuncionHandler fh in ManejadorFuncion[numero])
                {
                    if (!conn.ServicioActivo)
                        break;                    
                    if (!fh(numero, respuesta,this))
                        r = false;
                }
            }

            return r;
        }
        /// <summary>
        /// Same registration pattern as agregarManejadorFuncion, for handlers that ejecutarFuncion
        /// runs before the frame is built.
        /// </summary>
        public void agregarAntesDeEjecFuncion(byte numero, BeforeExecFuncHandler handler)
        {
            bool existe = false;
            foreach (byte b in AntesDeEjecFuncion.Keys)
                if (b == numero)
                {
                    existe = true;
                    break;
                }
            if (!existe) AntesDeEjecFuncion.Add(numero, new List<BeforeExecFuncHandler>());

            List<BeforeExecFuncHandler> ls = AntesDeEjecFuncion[numero];
            ls.Add(handler);

            AntesDeEjecFuncion[numero] = ls;
        }
        /// <summary>
        /// Like quitarManejadorFuncion, this is a no-op for unknown numbers and leaves an empty
        /// list behind.
        /// </summary>
        public void quitarAntesDeEjecFuncion(byte numero, BeforeExecFuncHandler handler)
        {
            foreach (byte b in AntesDeEjecFuncion.Keys)
                if (b == numero)
                {
                    List<BeforeExecFuncHandler> ls = new List<BeforeExecFuncHandler>();
                    AntesDeEjecFuncion.TryGetValue(numero, out ls);
                    ls.Remove(handler);
                    return;
                }
        }
        /// <summary>
        /// Runs before the parameter bytes are read in ejecutarFuncion, so a handler can update the
        /// parameter variables that go into the frame. It stops early once the connection service
        /// is inactive.
        /// </summary>
        protected void ejecutarAntesDeEjecFuncion(byte numero)
        {
            if (AntesDeEjecFuncion.ContainsKey(numero))
            {
                foreach (BeforeExecFuncHandler bs in AntesDeEjecFuncion[numero])
                {
                    if (!conn.ServicioActivo)
                        break;
                    bs(numero, this);
                }
            }
        }

        public void agregarDespuesDeEjecFuncion(byte numero, AfterExecFuncHandler handler)
        {
            bool existe = false;
            foreach (byte b in DespuesDeEjecFuncion.Keys)
                if (b == numero)
                {
                    existe = true;
                    break;
                }
            if (!existe) DespuesDeEjecFuncion.Add(numero, new List<AfterExecFuncHandler>());

            List<AfterExecFuncHandler> ls = DespuesDeEjecFuncion[numero];
            ls.Add(handler);

            DespuesDeEjecFuncion[numero] = ls;
        }
        /// <summary>
        /// Removes the first occurrence of the handler, and does nothing when the number has no
        /// list.
        /// </summary>
        public void quitarDespuesDeEjecFuncion(byte numero, AfterExecFuncHandler handler)
        {
            if (DespuesDeEjecFuncion.ContainsKey(numero))
            {
                foreach (byte b in DespuesDeEjecFuncion.Keys)
                    if (b == numero)
                    {
                        List<AfterExecFuncHandler> ls = new List<AfterExecFuncHandler>();
                        DespuesDeEjecFuncion.TryGetValue(numero, out ls);
                        ls.Remove(handler);
                        return;
                    }
            }
        }
        /// <summary>
        /// Iterates over a copy of the list. A handler can then add or remove after-handlers,
        /// including itself, without the foreach failing on a modified List.
        /// </summary>
        protected void ejecutarDespuesDeEjecFuncion(byte numero, byte[] response)
        {
            if (DespuesDeEjecFuncion.ContainsKey(numero))
            {
                List<AfterExecFuncHandler> l = new List<AfterExecFuncHandler>(DespuesDeEjecFuncion[numero]);
                foreach (AfterExecFuncHandler ad in l)
                {
                    if (!conn.ServicioActivo)
                        break;
                    ad(numero, response,this);
                }
            }
        }

        #endregion

        #region Metodos para el manejo de facilidades grupos y variables

        // Chequea si existe una cierta facilidad en base a su nombre
        public bool existeFacilidad(string nombre)
        {
            // Facility names are compared with String.CompareTo, which is culture-sensitive.
            // facilidad below uses the same comparison.
            return facilidades.Exists(f => f.Nombre.CompareTo(nombre) == 0);
        }
        // Devuelve la facilidad conociendo su nombre
        public Facilidad facilidad(string nombre)
        {
            return facilidades.Find(f => f.Nombre.CompareTo(nombre) == 0);
        }

        // Chequea si existe grupo en una cierta facilidad
        public bool existeGrupo(string facil, string grupo)
        {
            // Returns false when the facility is missing, without creating it.
            bool r = false;
            if (existeFacilidad(facil))
                r = facilidad(facil).existeGrupo(grupo);
            return r;
        }
        // Devuelve el grupo conociendo su facilidad y nombre
        public Grupo grupo(string facil, string grupo)
        {
            // Returns null when the facility is missing. Otherwise it returns whatever
            // Facilidad.grupo gives for the name.
            Grupo g = null;
            if (existeFacilidad(facil))
                g = facilidad(facil).grupo(grupo);
            return g;
        }


        /// <summary>
        /// Checks by the variable's own facility, group and name path. A different Variable object
        /// with the same path therefore counts as existing.
        /// </summary>
        public bool existeVariable(Variable v)
        {
            return existeVariable(v.Grupo.Facil.Nombre, v.Grupo.Nombre, v.Nombre);
        }
        public bool existeVariable(String facil, String grp, String nombre)
        {
            bool r = false;
            if (existeFacilidad(facil) && (facilidad(facil)).existeGrupo(grp))
                r = grupo(facil, grp).existeVariable(nombre);

            return r;
        }

        /// <summary>
        /// Matches by name alone across the whole tree and returns every match, which may come from
        /// several groups. Returns an empty list when nothing matches.
        /// </summary>
        public List<Variable> variable(string variable)
        {
            List<Variable> l = new List<Variable>();
            foreach (Facilidad fa in Facilidades)
            {
                foreach (Grupo gr in fa.Grupos)
                {
                    foreach (Variable v in gr.Variables)
                    {
                        if (v.Nombre.Equals(variable)) l.Add(v);
                    }
                }
            }
            return l;
        }
        // Devuelve la variable conociendo su facilidad grupo y nombre
        public Variable variable(string facil, string grupo, string variable)
        {
            // Returns null when the facility or group is missing. A missing variable inside an
            // existing group gives whatever Grupo.variable returns.
            Variable v = null;
            if (existeFacilidad(facil))
            {
                Facilidad fa = facilidad(facil);
                if (fa.existeGrupo(grupo))
                    v = fa.grupo(grupo).variable(variable);
            }
            return v;
        }
        // Devuelve la variable conociendo su facilidad grupo y nombre y hace un casteo a una variable simple
        public VariableSimple variableSimple(string facil, string grupo, string var)
        {
            // The cast throws InvalidCastException if the path names a VariableLista. A null
            // lookup result stays null.
            return (VariableSimple)variable(facil, grupo, var);
        }
        // Devuelve la variable conociendo su facilidad grupo y nombre y hace un casteo a una variable lista
        public VariableLista variableLista(string facil, string grupo, string var)
        {
            // Throws InvalidCastException if the path names a VariableSimple. A null lookup result
            // stays null.
            return (VariableLista)variable(facil, grupo, var);
        }

        #endregion

        public List<Facilidad> Facilidades
        {
            get { return facilidades; }
        }

        public string Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }

        public string Puerto
        {
            get { return conn.PuertoIdentificacion; }
        }
        public string PuertoStr
        {
            get { return string.Format("[{0}]", Puerto); }
        }

        public bool Conectada
        {
            get { return conn.PuertoAbierto; }
        }






        // ******************
        // EJECUCION DE FUNCIONES
        // ******************
        public void ejecutarFuncion(byte numero, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            // The shorter overloads fill in timeOutLectura and PrioridadEjecucion.Normal.
            ejecutarFuncion(numero, timeOutLectura, PrioridadEjecucion.Normal,valTipo);
        }
        public void ejecutarFuncion(byte numero, PrioridadEjecucion p, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            ejecutarFuncion(numero, timeOutLectura,p,valTipo);
        }
        public void ejecutarFuncion(byte numero, int timeOut, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            ejecutarFuncion(numero,timeOut,PrioridadEjecucion.Normal,valTipo);
        }
        /// <summary>
        /// The frame is the function number, then each parameter's bytes in declaration order, then
        /// the checksum. Example: function 5 with one parameter that serialises to two bytes, under
        /// LRC, gives 5, b1, b2, lrc, which is four bytes. The number must be registered. Otherwise
        /// funcion returns null and f.Parametros throws after the before-handlers have already run.
        /// </summary>
        public virtual void ejecutarFuncion(byte numero,int timeOut ,PrioridadEjecucion p, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            ejecutarAntesDeEjecFuncion(numero);
            Funcion f = funcion(numero);
            List<byte> mensaje = new List<byte>();

            mensaje.Add(numero);
            foreach (Variable v in f.Parametros)
            {
                foreach (byte b in v.ToByteArray())
                {
                    mensaje.Add(b);
                }
            }

            // The LRC byte is computed over everything gathered so far, including the function
            // number.
            if (valTipo == TipoValidTrama.LRC) mensaje.Add(Utilidades.lrc(mensaje.ToArray()));

            // CRC16 appends every byte returned by Utilidades.crc, and any other valTipo adds no
            // checksum. valTipo controls only this checksum; the framing type sent with the
            // request is the TipoValidacionTrama property.
            if (valTipo == TipoValidTrama.CRC16) mensaje.AddRange(Utilidades.crc(mensaje.ToArray()));

            // Encolado a la cola de prioridad alta o prioridad normal
            if (p == PrioridadEjecucion.Normal)
                conn.Enviar(mensaje.ToArray(), timeOut, TipoValidacionTrama);
            else
                conn.Enviar(mensaje.ToArray(), timeOut, ConexionSerie.PrioridadRequest.Alta, TipoValidacionTrama);
        }
        // Indica si el puerto esta ocupado con tareas pendientes o descargando historicos
        public bool Ocupada
        {
            // Busy when the connection has a pending task or a historic download is running.
            get { return conn.HayTareaPendiente || estoyDescargandoHistoricos(); }
        }

        /// <summary>
        /// Reflects the protected logged flag, which starts false and is cleared by desloguear.
        /// </summary>
        public bool HayUsuarioLogueado
        {
            get { return logged; }
        }

        /// <summary>
        /// Fixed by the constructor argument; this class only stores and exposes it.
        /// </summary>
        public bool TrabajarSinConexion
        {
            get { return trabajarSinConexion; }
        }
        /// <summary>
        /// Writes a root element named after Nombre with the version attributes. Inside it come
        /// nested facilidad, grupo and variable elements, each with a nombre attribute, in the
        /// order of the in-memory lists. CargarXml relies on this exact nesting and on matching
        /// child counts. ret is never changed, so Ninguno is returned whenever the method
        /// completes; writer exceptions reach the caller.
        /// </summary>
        public ErrorConfiguracion GuardarConfiguracion(string fullpath)
        {
            ErrorConfiguracion ret = ErrorConfiguracion.Ninguno;
            XmlTextWriter writer = new XmlTextWriter(fullpath, Encoding.UTF8);

            writer.WriteStartDocument();

            writer.WriteStartElement(Nombre);
            writer.WriteAttributeString("major", major().ToString());
            writer.WriteAttributeString("minor", minor().ToString());
            writer.WriteAttributeString("build", build().ToString());
            writer.WriteAttributeString("revision", revision().ToString());

            // ESCRIBO FACILIDADES
            foreach (Facilidad f in Facilidades)
            {
                writer.WriteStartElement("facilidad");
                writer.WriteStartAttribute("nombre");
                writer.WriteString(f.Nombre);
                writer.WriteEndAttribute();

                // ESCRIBO GRUPOS
                foreach (Grupo g in f.Grupos)
                {
                    writer.WriteStartElement("grupo");
                    writer.WriteStartAttribute("nombre");
                    writer.WriteString(g.Nombre);
                    writer.WriteEndAttribute();

                    // ESCRIBO VARIABLES
                    foreach (Variable v in g.Variables)
                    {
                        writer.WriteStartElement("variable");
                        writer.WriteStartAttribute("nombre");
                        writer.WriteString(v.Nombre);
                        writer.WriteEndAttribute();

                        // Variables that are neither simple nor list get only their nombre
                        // attribute.
                        if (v is VariableSimple)
                        {
                            escriboVariableSimple(writer, (VariableSimple)v);
                        }
                        else if (v is VariableLista)
                        {
                            escriboVariableLista(writer, (VariableLista)v);
                        }


                        writer.WriteEndElement(); // Cierro variable
                    }

                    writer.WriteEndElement(); // Cierro grupo
                }

                writer.WriteEndElement(); // Cierro facilidad
            }

            writer.WriteEndElement(); // Cierro correctora
            writer.WriteEndDocument();
            writer.Close();

            return ret;
        }
        public ErrorConfiguracion CargarXml(string xmlContent)
        {
            // The file is checked top-down against memory. The root must have one child per
            // facility. Each facility and group must exist and have as many children as in memory.
            // Each variable must exist before its value is copied in. The first error stops every
            // loop and is returned, and values loaded before it stay loaded. Any exception,
            // including the XmlElement cast failing on a non-element child node, becomes XmlError.
            ErrorConfiguracion ret = ErrorConfiguracion.Ninguno;
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(xmlContent);

                XmlElement root = doc.DocumentElement;
                ret = verificarCorrectora(root);

                if (ErrorConfiguracion.Ninguno == ret)
                {
                    foreach (XmlElement xf in root.ChildNodes)
                    {
                        ret = verificarFacilidad(xf);
                        if (ErrorConfiguracion.Ninguno != ret) break;

                        string nomFac = xf.GetAttribute("nombre");

                        foreach (XmlElement xg in xf.ChildNodes)
                        {
                            ret = verificarGrupo(xg);
                            if (ErrorConfiguracion.Ninguno != ret) break;

                            string nomGru = xg.GetAttribute("nombre");

                            foreach (XmlElement xv in xg.ChildNodes)
                            {
                                ret = verificarVariable(xv);
                                if (ErrorConfiguracion.Ninguno != ret)
                                {
                                    System.Console.WriteLine("Variable Jodida: " + xv.GetAttribute("nombre"));
                                    break;
                                }

                                string nomVar = xv.GetAttribute("nombre");
                                // verificarVariable has just confirmed this path exists. A false
                                // result from either loader is reported as NoExisteVariable.
                                Variable v = variable(nomFac, nomGru, nomVar);
                                if (v is VariableSimple)
                                {
                                    if (!cargarVariableSimple((VariableSimple)v, xv))
                                        ret = ErrorConfiguracion.NoExisteVariable;
                                }
                                else if (v is VariableLista) 
                                {
                                    if (!cargarVariableLista((VariableLista)v, xv))
                                    ret = ErrorConfiguracion.NoExisteVariable;
                                }

                                if (ErrorConfiguracion.Ninguno != ret)
                                {
                                    System.Console.WriteLine("Error variable");
                                    break;
                                }
                            }

                            // The inner break only leaves the variable loop, so the error is
                            // checked again here to leave the group loop.
                            if (ErrorConfiguracion.Ninguno != ret)
                            {
                                System.Console.WriteLine("Error grupo");
                                break;
                            }
                        }

                        // Same propagation, one level up, to leave the facility loop.
                        if (ErrorConfiguracion.Ninguno != ret)
                        {
                            System.Console.WriteLine("Error facilidad");
                            break;
                        }
                    }
                }
            }
            catch (XmlException e)
            {
                System.Console.Out.WriteLine(e);
                ret = ErrorConfiguracion.XmlError;
            }
            catch (Exception)
            {
                ret = ErrorConfiguracion.XmlError;
            }




            return ret;
        }
        public ErrorConfiguracion CargarConfiguracion(string fullpath)
        {
            // A missing file returns ErrorNoExiste without touching the tree. Any read or parse
            // exception gives XmlError, and both streams are closed in finally. FileStream opened
            // with only a FileMode asks for read-write access, so a read-only file also ends as
            // XmlError.
            ErrorConfiguracion ret = ErrorConfiguracion.Ninguno;
            if (File.Exists(fullpath))
            {
                FileStream fs = null;
                StreamReader sr = null;
                string xmlContent = "";

                try
                {
                    fs = new FileStream(fullpath, FileMode.Open);
                    sr = new StreamReader(fs);
                    xmlContent = sr.ReadToEnd();

                    ret = this.CargarXml(xmlContent);
                }
                catch (Exception)
                {
                    ret = ErrorConfiguracion.XmlError;
                }
                finally
                {
                    if (fs != null) fs.Close();
                    if (sr != null) sr.Close();
                }

            }
            else
            {
                ret = ErrorConfiguracion.ErrorNoExiste;
            }

            return ret;
        }


        /// <summary>
        /// Get-or-create: a missing facility is created and appended to facilidades. Registering
        /// variables is therefore what builds the facility list and sets its order.
        /// </summary>
        protected Facilidad obtenerFacilidad(string nombre)
        {
            Facilidad f = null;
            if (!existeFacilidad(nombre))
            {
                f = new Facilidad(nombre);
                facilidades.Add(f);
            }
            else
                f = (facilidad(nombre));

            return f;
        }
        /// <summary>
        /// Returns the existing group, or a new Grupo constructed with the facility. This method
        /// does not itself add the group to f.
        /// </summary>
        protected Grupo obtenerGrupo(string nombre, Facilidad f)
        {
            Grupo g = null;
            if (!f.existeGrupo(nombre))
            {
                g = new Grupo(nombre, f);
            }
            else
                g = f.grupo(nombre);

            return g;
        }

        /// <summary>
        /// Splits on each backslash. A path such as Fac\Grp\Var gives three parts, while a string
        /// without backslashes gives one part, which the agregar methods reject.
        /// </summary>
        private string[] explotarIdentificador(string id)
        {
            char[] c = { '\\' };
            return id.Split(c);
        }

        /// <summary>
        /// Runs on the connection's Received event. Unregistered numbers return false without
        /// running any handler. Under LRC the response length must equal the function's
        /// LongitudRespuesta: expecting 12 bytes and receiving 11 sets the invalid flag and returns
        /// false without handlers. Under CRC16 there is no length check, and an exception from a
        /// handler sets the flag and returns false. Other framing types return false.
        /// </summary>
        protected virtual bool FinalFuncion(byte[] response)
        {
            bool ret = false;
            byte nfuncion = conn.funcionNumero(response);
            if (existeFuncion(nfuncion))
            {
                Funcion f = funcion(nfuncion);
                switch (TipoValidacionTrama)
                {
                    case TipoValidTrama.LRC:
                        if (response.Length == f.LongitudRespuesta)
                        {
                            ret = ejecutarManejadorsFuncion(nfuncion, response);
                        }
                        else
                        {
                            GrupoFuncionesInvalido = true;
                        }

                        break;

                    case TipoValidTrama.CRC16:
                        try
                        {
                            ret = ejecutarManejadorsFuncion(nfuncion, response);
                        }
                        catch (Exception)
                        {
                            GrupoFuncionesInvalido = true;
                        }

                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs on the connection's ReceivedOk event. It calls the after-handlers for the number
        /// extracted from the response, whether or not a function with that number is registered.
        /// </summary>
        public virtual void FinalFuncionOk(byte[] response)
        {
            byte nfuncion = conn.funcionNumero(response);
            ejecutarDespuesDeEjecFuncion(nfuncion, response);
        }

        private ConexionSerie Conexion
        {
            get { return conn; }
        }


        /// <summary>
        /// Compares the facility count with every child node of the root, so the file must contain
        /// exactly one node per facility.
        /// </summary>
        private ErrorConfiguracion verificarCorrectora(XmlElement correct)
        {
            ErrorConfiguracion ret = ErrorConfiguracion.Ninguno;
            if (Facilidades.Count != correct.ChildNodes.Count)
            {
                ret = ErrorConfiguracion.InvalidoFacilidades;
            }
            return ret;
        }
        /// <summary>
        /// The facility must exist by nombre and have as many groups in memory as the element has
        /// child nodes.
        /// </summary>
        private ErrorConfiguracion verificarFacilidad(XmlElement f)
        {
            ErrorConfiguracion ret = ErrorConfiguracion.Ninguno;
            string nomFacil = f.GetAttribute("nombre");
            if (!existeFacilidad(nomFacil))
            {
                ret = ErrorConfiguracion.NoExisteFacilidad;
            }
            else if (facilidad(nomFacil).Grupos.Count != f.ChildNodes.Count)
            {
                ret = ErrorConfiguracion.InvalidoGrupos;
            }
            return ret;
        }
        private ErrorConfiguracion verificarGrupo(XmlElement g)
        {
            ErrorConfiguracion ret = ErrorConfiguracion.Ninguno;
            // The facility name comes from the parent element, so a group element must sit
            // directly inside its facility element.
            string nomFacil = ((XmlElement)g.ParentNode).GetAttribute("nombre");
            string nomGrupo = g.GetAttribute("nombre");
            if (!existeGrupo(nomFacil, nomGrupo))
            {
                ret = ErrorConfiguracion.NoExisteGrupo;
            }
            else if (grupo(nomFacil, nomGrupo).Variables.Count != g.ChildNodes.Count)
            {
                ret = ErrorConfiguracion.InvalidoVariables;
            }
            return ret;
        }
        /// <summary>
        /// Only existence is checked here; the variable's kind and attributes are left to the
        /// loaders.
        /// </summary>
        private ErrorConfiguracion verificarVariable(XmlElement v)
        {
            ErrorConfiguracion ret = ErrorConfiguracion.Ninguno;
            string nomFacil = ((XmlElement)v.ParentNode.ParentNode).GetAttribute("nombre");
            string nomGrupo = ((XmlElement)v.ParentNode).GetAttribute("nombre");
            string nomVari = v.GetAttribute("nombre");
            if (!existeVariable(nomFacil, nomGrupo, nomVari))
            {
                ret = ErrorConfiguracion.NoExisteVariable;
            }
            return ret;
        }

        /// <summary>
        /// unidad is always written. dato and tipo are written only when Dato is non-null, so a
        /// null value is saved as missing attributes, which cargarVariableSimple reads back as
        /// null. tipo holds the full type name, such as System.Single, which is later passed to
        /// Type.GetType.
        /// </summary>
        private void escriboVariableSimple(XmlTextWriter writer, VariableSimple v)
        {
            writer.WriteStartAttribute("unidad");
            writer.WriteRaw(v.Unidad);
            writer.WriteEndAttribute();

            if (v.Dato != null)
            {
                writer.WriteStartAttribute("dato");
                writer.WriteString(DatoToString(v.Dato));
                writer.WriteEndAttribute();

                writer.WriteStartAttribute("tipo");
                writer.WriteString(v.Dato.GetType().ToString());
                writer.WriteEndAttribute();
            }
        }
        /// <summary>
        /// Writes page values with their types, then a columnas element with one columna per name,
        /// then items. Each item has an id equal to its row index from 0 and one valor per cell. A
        /// null cell gives an empty valor element, which cargarVariableLista reads back as null.
        /// </summary>
        private void escriboVariableLista(XmlTextWriter writer, VariableLista v)
        {
            writer.WriteStartAttribute("pagina_actual");
            writer.WriteRaw(v.PaginaActual.ToString());
            writer.WriteEndAttribute();

            writer.WriteStartAttribute("pagina_actual_tipo");
            writer.WriteRaw(v.PaginaActual.GetType().ToString());
            writer.WriteEndAttribute();

            writer.WriteStartAttribute("paginas");
            writer.WriteRaw(v.PaginasTotales.ToString());
            writer.WriteEndAttribute();

            writer.WriteStartAttribute("paginas_tipo");
            writer.WriteRaw(v.PaginasTotales.GetType().ToString());
            writer.WriteEndAttribute();

            writer.WriteStartElement("columnas");

            foreach (string s in v.Columnas)
            {
                writer.WriteStartElement("columna");
                writer.WriteStartAttribute("nombre");
                writer.WriteRaw(s);
                writer.WriteEndAttribute();
                writer.WriteEndElement(); // Cierro columna
            }

            writer.WriteEndElement(); // Cierro columnas

            writer.WriteStartElement("items");

            for (int i = 0; i < v.Items.Count; i++)
            {
                object[] fila = v.Items[i];

                writer.WriteStartElement("item");

                writer.WriteStartAttribute("id");
                writer.WriteRaw(i.ToString());
                writer.WriteEndAttribute();

                for (int j = 0; j < fila.Length; j++)
                {
                    object valor = fila[j];

                    writer.WriteStartElement("valor");
                    if (valor != null)
                    {
                        writer.WriteStartAttribute("tipo");
                        writer.WriteRaw(valor.GetType().ToString());
                        writer.WriteEndAttribute();

                        writer.WriteStartAttribute("dato");
                        writer.WriteString(DatoToString(valor));
                        writer.WriteEndAttribute();
                    }
                    writer.WriteEndElement();    // Valor

                }

                writer.WriteEndElement(); // Cierro item

            }

            writer.WriteEndElement(); // Cierro items
        }

        /// <summary>
        /// Only System.Single values are adjusted: the current culture's decimal separator is
        /// replaced by a dot. For example, 3.5f printed as "3,5" under a comma culture is stored as
        /// "3.5". Other types, including double, keep their culture-dependent text.
        /// </summary>
        private string DatoToString(object dato)
        {
            string tipoDato = dato.GetType().ToString();
            string separadorDecimal = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            string retu = dato.ToString();
            if (tipoDato == "System.Single")
            {
                retu = retu.Replace(separadorDecimal, ".");
            }

            return retu;
        }

        private bool cargarVariableSimple(VariableSimple var, XmlElement v)
        {
            // Needs both tipo and dato attributes; if either is missing, Dato is set to null and
            // true is returned. The literal "nulo" also gives null. A conversion exception returns
            // false, and Dato is still set to null.
            bool ret = true;
            object dato = null;
            if (Utilidades.contieneAtributo(v, "tipo") && Utilidades.contieneAtributo(v, "dato"))
            {
                string strTipo = v.GetAttribute("tipo");
                string strDato = v.GetAttribute("dato");
                try
                {
                    Type tip = Type.GetType(strTipo);
                    if (!strDato.Equals("nulo"))
                    {
                        if (strTipo == "System.Single")
                        {
                            strDato.Replace(",", ".");
                        }
                        dato = Utilidades.convertirAObjecto(strDato, tip);
                    }
                }
                catch
                {
                    ret = false;
                }
            }
            var.Dato = dato;

            return ret;
        }

        private bool cargarVariableLista(VariableLista var, XmlElement v)
        {
            // All entries are cleared first, so a failure leaves the list empty or partly filled.
            // Only the first items element among the descendants is read, and without one the
            // method returns false. Each item becomes a row sized to the column count, with cell j
            // taken from the j-th child; missing attributes give null. A conversion error stops
            // before that row is added. An item with more values than columns throws, and
            // CargarXml reports that as XmlError.
            bool ret = true;
            var.BorrarTodasEntradas();
            XmlNodeList nl = v.GetElementsByTagName("items");

            if (nl != null && nl.Count != 0)
            {

                // Cada item
                foreach (XmlElement i in nl[0].ChildNodes)
                {
                    object[] row = new object[var.Columnas.Length];

                    for (int j = 0; j < i.ChildNodes.Count; j++)
                    {
                        XmlElement val = (XmlElement)i.ChildNodes[j];
                        object dato = null;
                        if (Utilidades.contieneAtributo(val, "tipo") && Utilidades.contieneAtributo(val, "dato"))
                        {

                            string strTipo = val.GetAttribute("tipo");
                            string strDato = val.GetAttribute("dato");
                            try
                            {
                                Type tip = Type.GetType(strTipo);
                                if (!strDato.Equals("nulo"))
                                {
                                    if (strTipo == "System.Single")
                                    {
                                        strDato.Replace(",", ".");
                                    }
                                    dato = Utilidades.convertirAObjecto(strDato, tip);
                                }
                            }
                            catch
                            {
                                ret = false;
                                break;
                            }
                        }
                        row[j] = dato;
                    }
                    if (!ret) break;
                    var.AgregarEntrada(row);
                }
            }
            else
            {
                ret = false;
            }


            return ret;
        }

        /// <summary>
        /// False at construction; FinalFuncion sets it and ConnectionError reads it.
        /// </summary>
        private bool grupoFuncionesInvalido;

        private string nombre;
        /// <summary>
        /// Facilities in the order they were first registered through obtenerFacilidad.
        /// GuardarConfiguracion writes them in this order, and verificarCorrectora compares the
        /// file against its count.
        /// </summary>
        List<Facilidad> facilidades;
        /// <summary>
        /// Functions registered through agregarFuncion, searched by number with List.Find.
        /// </summary>
        List<Funcion> funciones;
        /// <summary>
        /// Created once in the constructor. All connecting, sending, queue discarding and event
        /// wiring goes through this instance.
        /// </summary>
        protected ConexionSerie conn;


        /// <summary>
        /// Starts false. HayUsuarioLogueado exposes it and desloguear clears it.
        /// </summary>
        protected bool logged = false;
        protected Unidad unidadTempBase, unidadTempActual, unidadPresionBase, unidadPresionActual, unidadVolumenBase, unidadVolumenActual, unidadFactorActual;
        protected UnidadCociente unidadCaudalBase, unidadCaudalActual;

        // Time out para el ordenador
        private int timeOutEscritura, timeOutLectura;
        /// <summary>
        /// Each map is keyed by function number and holds its handlers in registration order. The
        /// three maps are separate, so a number can have response, before and after handlers
        /// independently.
        /// </summary>
        SortedList<byte, List<FuncionHandler>> ManejadorFuncion;
        SortedList<byte, List<BeforeExecFuncHandler>> AntesDeEjecFuncion;
        SortedList<byte, List<AfterExecFuncHandler>> DespuesDeEjecFuncion;

        /// <summary>
        /// Set from the constructor argument and exposed read-only through TrabajarSinConexion.
        /// </summary>
        private bool trabajarSinConexion;
    }
}
