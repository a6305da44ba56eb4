/*
 * Drives one model of gas volume corrector over a serial link. It defines the device's variable
 * tree, the numbered protocol functions that read or write those variables, and one reply handler
 * per function that decodes the reply bytes into them. The constructor builds the variables first,
 * then the functions that look them up by path, then assigns read and write codes to each group.
 * Most public methods just run one function code through ejecutarFuncion. Historical downloads
 * instead build a Secuencia of codes whose handlers advance a shared "last register" cursor that
 * each request carries. Alarm and event pages fill display lists and also append to two audit
 * lists, which the auditable report later turns into rows.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Correctoras.src.core.Unidades;
using System.Text;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelCFI;

namespace Correctoras.src.core.ModelCFI
{
    /// <summary>
    /// Uses the inherited members of Correctora for the serial transport, path lookups (variable,
    /// variableSimple, grupo, facilidad) and function dispatch (crearFuncion, agregarFuncion,
    /// agregarManejadorFuncion, ejecutarFuncion); everything below is built on those.
    /// </summary>
    public class CFI_103 : Correctora, ICorrectoraAuditable
    {
        #region Variables Miembro

        /// <summary>
        /// The historical download now running, or null. Each leerRegistros* method assigns a new
        /// Secuencia here. FinDescarga and DescargaCancelada set it back to null, and that
        /// reference is what estoyDescargandoHistoricos and cancelarDescargaHistorico look at.
        /// </summary>
        protected Secuencia secDescargar;
        /// <summary>
        /// Local copies of the device's frozen-value flags for the three sensors. They are set from
        /// the trailing byte of the single-sensor reads, where 0xFF means frozen, and from the
        /// replies to the freeze and unfreeze functions when the second reply byte is 6.
        /// </summary>
        private bool temperaturaCongelada;
        private bool presionCongelada;
        private bool presionDiferencialCongelada;
        /// <summary>
        /// Last report handed out by reporteAuditable. It is only read through ReporteAuditable, to
        /// answer HaciendoReporteAuditable; a later call to reporteAuditable replaces it.
        /// </summary>
        private Reporte rpAudit;

        /// <summary>
        /// Vigila que fue el primer acceso con exito, se lo resetean las funciones de desconectar y resetear equipo.
        /// </summary>
        private bool primerLogin;

        /// <summary>
        /// Esta tabla se usa para guardar las entradas que va descargando una a una, es necesaria para tener tiempo de confeccionar
        /// el reporte.
        /// </summary>
        private VariableLista auditAlarmas;

        /// <summary>
        /// Esta tabla se usa para guardar las entradas que va descargando una a una, es necesaria para tener tiempo de confeccionar
        /// el reporte.
        /// </summary>
        private VariableLista auditEventos;

        /// <summary>
        /// Record counts passed to agregarVariableHistorico when the lists are created: 35 for the
        /// daily list and 840 for the hourly one. Both chromatography lists are created with the
        /// daily count.
        /// </summary>
        public const int CantidadRegHistDiarios = 35;
        public const int CantidadRegHistHorarios = 840;

        #endregion Variables Miembro

        #region Propiedades

        public VariableSimple NumeroSerie
        {
            // Every property in this region resolves its variable by the three-part path facility,
            // group, name on each call. The strings must match the paths registered in
            // agregarVariables exactly, accents included, or the lookup fails.
            get { return variableSimple("Cálculo y Sistema", "ID", "Numero de serie"); }
        }

        public VariableSimple DiametroPlaca
        {
            get { return variableSimple("Cálculo y Sistema", "Placa orificio", "Diametro de placa"); }
        }

        public VariableSimple DiametroCano
        {
            get { return variableSimple("Cálculo y Sistema", "Placa orificio", "Diametro de caño"); }
        }

        public VariableSimple LimiteInferiorPresDiff
        {
            get
            {
                // The name must stay spelled exactly as it is registered in agregarCalculoSistema,
                // "Limete" included, for this lookup to find the variable.
                return variableSimple("Cálculo y Sistema", "Presión y Temperatura", "Limete inferior de presión diferencial");
            }
        }

        public string MedidorPresion
        {
            get
            {
                // interpretar receives the raw byte that manejador0x03 stored. The possible values
                // registered in agregarCalculoSistema pair 0 with "Absoluta" and 255 with
                // "Relativa".
                VariableSimple v = variableSimple("Cálculo y Sistema", "Presión y Temperatura", "Medidor de presión estática");
                return v.interpretar(v.Dato);
            }
        }

        public bool estaNormalizadaCroma(float noNormalizado)
        {
            bool ret = false;
            // An inclusive band of ±0.001 around 100. For example, a total of 99.9995 passes and
            // 100.002 does not. The input is meant to be the sum from noNormalizado.
            if ((99.999f <= noNormalizado) && (noNormalizado <= 100.001f))
                ret = true;
            return ret;
        }

        public override float noNormalizado()
        {
            float nonormalizado = 0;
            Grupo grupocroma = grupo("Composición de gas", "Cromatografía");
            // Adds up every variable of the chromatography group, so the result is the total
            // percentage of all 21 components. Each Dato is unboxed as float, which is the type
            // manejador0x05 stores.
            foreach (VariableSimple var in grupocroma.Variables)
            {
                nonormalizado += (float)var.Dato;
            }
            return nonormalizado;
        }

        public override Grupo cromatografia()
        {
            return grupo("Composición de gas", "Cromatografía");
        }

        public string Password
        {
            get
            {
                // A password that was never read or set comes back as an empty string instead of
                // null.
                string pwd = "";
                VariableSimple v1 = variableSimple("Cálculo y Sistema", "Contraseña", "Contraseña");
                if (v1.Dato != null)
                {
                    pwd = (string)v1.Dato;
                }
                return pwd;
            }
            set
            {
                VariableSimple v = variableSimple("Cálculo y Sistema", "Contraseña", "Contraseña");
                // Changes only the local value. It reaches the device when a function that carries
                // this variable as a parameter runs: Login or EscribirConfiguracion.
                v.Dato = value;
            }
        }

        public VariableSimple PresionAtmosferica
        {
            // These base and atmospheric values are filled by manejador0x03 and sent back by
            // EscribirConfiguracion as part of the same parameter block.
            get { return (VariableSimple)variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica"); }
        }

        public VariableSimple PresionBase
        {
            get { return (VariableSimple)variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base"); }
        }

        public VariableSimple TemperaturaBase
        {
            get { return (VariableSimple)variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base"); }
        }

        public VariableSimple PresionActual
        {
            get { return variableSimple("Actuales", "Instantáneos", "Presión"); }
        }

        public VariableSimple PresionDiferencialActual
        {
            get { return variableSimple("Actuales", "Instantáneos", "Presión diferencial"); }
        }

        public VariableSimple TemperaturaActual
        {
            get { return variableSimple("Actuales", "Instantáneos", "Temperatura"); }
        }

        public VariableSimple HoraContrato
        {
            // Holds the float decoded by manejador0x03. The report prints it as a two-digit hour
            // followed by ":00".
            get { return (VariableSimple)variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"); }
        }

        public VariableSimple KFactor
        {
            get { return (VariableSimple)variable("Cálculo y Sistema", "Turbina", "K Factor"); }
        }

        public VariableSimple PresetPulsos
        {
            get { return (VariableSimple)variable("Cálculo y Sistema", "Turbina", "Preset de pulsos"); }
        }

        public string TipoTurbina
        {
            get
            {
                VariableSimple v = (VariableSimple)variable("Cálculo y Sistema", "Turbina", "Tipo de turbina");
                return v.interpretar(v.Dato);
            }
        }

        public string ID
        {
            get
            {
                // Returns the text that manejador0x03 stores: 15 ASCII characters plus a trailing
                // space, with null bytes turned into spaces.
                return (string)((VariableSimple)variable("Cálculo y Sistema", "ID", "Identificación")).Dato;
            }
        }

        public override float fecha()
        {
            // Date and time are kept as two separate floats in the device's own encoding.
            // Utilidades validates them and converts them into a DateTime in fechaHora.
            return (float)variableSimple("Calendario", "Fecha y hora", "Fecha correctora").Dato;
        }

        public override void cambiarFecha(float f)
        {
            // The value is rejected before the variable is touched, so an invalid date leaves the
            // stored one unchanged. The new value only reaches the device through
            // escribirFechaHora.
            if (!Utilidades.esValidaFecha(f))
                throw new ArgumentException();

            variableSimple("Calendario", "Fecha y hora", "Fecha correctora").Dato = f;
        }

        public override float hora()
        {
            return (float)variableSimple("Calendario", "Fecha y hora", "Hora correctora").Dato;
        }

        public override void cambiarHora(float f)
        {
            // Same guard as cambiarFecha, applied to the time float.
            if (!Utilidades.esValidaTiempo(f))
                throw new ArgumentException();

            variableSimple("Calendario", "Fecha y hora", "Hora correctora").Dato = f;
        }

        public override float firmware()
        {
            // A firmware value of 0 means the configuration has not been read yet.
            float firmware = 0;
            VariableSimple v = (VariableSimple)variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware");
            if (v.Dato != null)
                firmware = (float)v.Dato;

            return firmware;
        }

        public override DateTime fechaHora()
        {
            // Falls back to the PC clock when either stored part fails validation. Callers
            // therefore always get a DateTime, but it is not necessarily the device's time.
            DateTime ret = DateTime.Now;

            VariableSimple vHora = variableSimple("Calendario", "Fecha y hora", "Hora correctora");
            VariableSimple vFecha = variableSimple("Calendario", "Fecha y hora", "Fecha correctora");

            if (Utilidades.esValidaFecha((float)vFecha.Dato) &&
                Utilidades.esValidaTiempo((float)vHora.Dato))
            {
                // Reached only when both floats validate, so the conversion never sees a rejected
                // date or time.
                ret = Utilidades.convertirFechaHora2DateTime((float)vFecha.Dato, (float)vHora.Dato);
            }

            return ret;
        }

        /// <summary>
        /// Este es el puntero a la última página válida de eventos. Se recomienda refrescar el puntero antes de toda lectura.
        /// </summary>
        public short PaginaEventos
        {
            get
            {
                // Within this class only leerEventos writes Evento_puntero, so after
                // leerEventos(n) this property returns n. An empty variable reads as page 0.
                short pagina = 0;
                VariableSimple v = (VariableSimple)variable("Eventos y alarmas", "Internas", "Evento_puntero");
                if (v.Dato != null)
                    pagina = (short)v.Dato;

                return pagina;
            }
        }

        /// <summary>
        /// Este es el puntero a la última página válida de alarmas. Se recomienda refrescar el puntero antes de toda lectura.
        /// </summary>
        public short PaginaAlarmas
        {
            get
            {
                short pagina = 0;
                // Reads the same Alaram_puntero variable that leerAlarmas writes. The name must
                // keep this spelling, because agregarAlarmasEventos registers it that way.
                VariableSimple v = (VariableSimple)variable("Eventos y alarmas", "Internas", "Alaram_puntero");
                if (v.Dato != null)
                    pagina = (short)v.Dato;

                return pagina;
            }
        }

        protected Reporte ReporteAuditable
        {
            get { return rpAudit; }
        }

        /// <summary>
        /// Indica si es que se está haciendo un reporte auditable.
        /// </summary>
        public bool HaciendoReporteAuditable
        {
            get
            {
                // False before any report exists and once the current report reports Terminado.
                // True only while a report created by reporteAuditable is unfinished.
                bool re = false;
                if (ReporteAuditable != null)
                    re = !ReporteAuditable.Terminado;

                return re;
            }
        }
        #endregion Propiedades

        #region Eventos

        /// <summary>
        /// Progress events are forwarded by adding their current delegate to each new Secuencia
        /// when a download starts. Handlers subscribed after that moment do not reach a download
        /// that is already running.
        /// </summary>
        public event Secuencia.Progreso ProgresHistDiario;

        public event Secuencia.Progreso ProgresHistHorario;

        public event Secuencia.Progreso ProgresHistCroma;

        /// <summary>
        /// These three are raised through InicioDescarga, FinDescarga and DescargaCancelada, which
        /// every download method attaches to the Secuencia it creates.
        /// </summary>
        public event Correctora.EventoDeHistorico OnInicioDescarga;

        public event Correctora.EventoDeHistorico OnCancelarDescargaHistorico;

        public event Correctora.EventoDeHistorico OnFinDescargaHistorico;

        public event Correctora.ComienzoReporteAuditable OnComienzoAuditable;

        public event Correctora.ErrorReporteAuditable OnErrorAuditable;

        public event Correctora.FinReporteAuditable OnFinAuditable;

        /// <summary>
        /// Notifica de que el primer acceso a la correctora, en caso de que el equipo esté protegido contra escritura,
        /// es con exito.
        /// </summary>
        public event Correctora.PrimerLogin OnPrimerLogin;
        #endregion Eventos

        #region Constructores y miembros públicos

        /// <summary>
        /// Port settings and the offline flag go to Correctora unchanged. Frames are always
        /// validated with LRC.
        /// </summary>
        public CFI_103(String com, int baudRate, int dataBit, Parity parity, StopBits stop, bool trabajarSinConexion)
            : base(com, baudRate, dataBit,
                parity, stop,
                trabajarSinConexion,
                TipoValidTrama.LRC)
        {
            // Display name of the device model.
            Nombre = "CFI-103";

            // Set to null before agregarVariables runs, because agregarAlarmasEventos is what
            // creates these lists. Moving these lines after that call would leave the lists null,
            // and reporteAuditable would fail on them.
            auditAlarmas = null;
            auditEventos = null;

            // The order matters. Functions look up their parameter variables by path, and group
            // function codes need the groups, so variables must exist first.
            agregarVariables();
            agregarFunciones();

            // Binds each group to its read and write codes once the functions are registered.
            asignarDescargaEnviarAGrupos();

            secDescargar = null;

            // Most write methods below pass TimeOutEscritura explicitly. Reads use the overload
            // without a timeout.
            TimeOutEscritura = 10000;
            TimeOutLectura = 2000;

            temperaturaCongelada = false;
            presionCongelada = false;
            presionDiferencialCongelada = false;

            rpAudit = null;
            // Starts true so that the first successful login raises OnPrimerLogin.
            primerLogin = true;

            // Retries reported by the base class go to requestRetries, which logs in again from
            // the second retry on.
            OnRequestRetry += new RequestResent(requestRetries);
        }

        ~CFI_103()
        {
            // Cancels an unfinished download when the object is collected. Nothing happens if no
            // download is running.
            if (secDescargar != null)
                secDescargar.Cancelar();
        }

        public override void desconectar()
        {
            base.desconectar();
            // Re-arms OnPrimerLogin for the next connection.
            primerLogin = true;
        }

        /// <summary>
        /// Tratar de loguearse a la correctora. Si la correctora no está protegida el login no es necesario.
        /// </summary>
        /// <param name="password">Contraseña (Máximo 8 caracteres)</param>
        public override void login(string password, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            // The password travels as the only parameter of the Login function, so it is stored in
            // the Contraseña variable first. The valTipo argument is not used; LRC is passed
            // explicitly.
            VariableSimple v = (VariableSimple)variable("Cálculo y Sistema", "Contraseña", "Contraseña");
            v.Dato = password;
            v.sincronizar();

            // The reply goes to manejador0x01, which sets logged when the second reply byte is 6.
            ejecutarFuncion((byte)CodigoFuncion.Login, TipoValidTrama.LRC);
        }

        public override int major()
        {
            // The class reports its own version as four constants: 1, 0, 0 and 9.
            return 1;
        }

        public override int minor()
        {
            return 0;
        }

        public override int build()
        {
            return 0;
        }

        public override int revision()
        {
            return 9;
        }

        #region Leer funciones

        public override void leerTodaConfiguracion(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            // Runs each read as its own request: general configuration, clock, instantaneous
            // values, both ports, history pointers, then calibration curves with zero and span for
            // each sensor, single sensor values and chromatography. Report code that reads Dato
            // without a null check needs these reads to have completed.
            leerConfiguracion();
            leerFechaHora();
            leerActualesInstantaneos();

            leerPuertoEsclavo();
            leerPuertoMaestro();

            leerPunterosDeHistoricos();

            leerCalibTemperatura();
            leerCeroSpanTemperatura();

            leerCalibPresion();
            leerCeroSpanPresion();

            leerCalibPresionDiferencial();
            leerCeroSpanPresionDiferencial();


            leerPresion();
            leerTemperatura();
            leerPresionDiferencial();
            leerCromatografia();
        }

        public override void asignarUnidadesBasesDeMedidaConfiguradas(Unidad temperatura, Unidad presion, Unidad volumen)
        {
            // Only the references are kept. The base flow unit is derived below from the volume
            // unit.
            unidadTempBase = temperatura;
            unidadPresionBase = presion;
            unidadVolumenBase = volumen;

            // Flow is expressed as volume per hour. For example, an m3 volume unit gives an m3
            // over Horas quotient.
            unidadCaudalBase = new UnidadCociente(unidadVolumenBase, new Horas());
        }

        public override void asignarUnidadesActualesDeMedidaConfiguradas(Unidad temperatura, Unidad presion, Unidad volumen)
        {
            unidadTempActual = temperatura;
            unidadPresionActual = presion;
            unidadVolumenActual = volumen;

            // Same derivation as the base units, applied to the actual units.
            unidadCaudalActual = new UnidadCociente(unidadVolumenActual, new Horas());
        }

        /// <summary>
        /// Leer toda la configuración del CFI 103.
        /// </summary>
        public void leerConfiguracion()
        {
            // The reply is decoded by manejador0x03 into the Cálculo y Sistema groups.
            ejecutarFuncion((byte)CodigoFuncion.LeerConfiguracion, TipoValidTrama.LRC);
        }

        public override void escribirTodaConfiguracion(bool escribirCalibs, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            // The clock is written first, then the ports, then calibration and zero/span for each
            // sensor. General configuration and chromatography are written last.
            this.escribirFechaHora();

            this.escribirPuertoEsclavo();
            this.escribirPuertoMaestro();

            // Curves are written only when escribirCalibs is true. Zero and span are written in
            // every case.
            if (escribirCalibs)
                this.escribirCalibPresion();
            this.escribirCeroSpanPresion();

            if (escribirCalibs)
                this.escribirCalibTemperatura();
            this.escribirCeroSpanTemperatura();

            if (escribirCalibs)
                this.escribirCalibPresionDiferencial();
            this.escribirCeroSpanPresionDiferencial();


            this.escribirConfiguracion();
            this.escribirCromatografia();
        }

        /// <summary>
        /// Escribir toda la configuración del CFI 103.
        /// </summary>
        public void escribirConfiguracion()
        {
            // Sends the twelve Cálculo y Sistema values registered as this function's parameters,
            // password included. manejador0x02 marks them synchronized only if the second reply
            // byte is 6.
            ejecutarFuncion((byte)CodigoFuncion.EscribirConfiguracion, TimeOutEscritura, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Escribe la cromatografia del equipo.
        /// </summary>
        public void escribirCromatografia()
        {
            // Sends the 21 composition values in the order listed in agregarFunciones.
            // manejador0x04 syncs them when the reply is accepted.
            ejecutarFuncion((byte)CodigoFuncion.EscribirCromatografia, TimeOutEscritura, TipoValidTrama.LRC);
        }

        public void leerCromatografia()
        {
            // manejador0x05 decodes 21 floats into the composition variables.
            ejecutarFuncion((byte)CodigoFuncion.LeerCromatografia, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Leer la variables actuales e instantaneas, es decir, presión, temperatura, caudal, etc.
        /// </summary>
        public void leerActualesInstantaneos()
        {
            // Fills the Instantáneos, Acumulado Horario and Acumulado Diario groups through
            // manejador0x06.
            ejecutarFuncion((byte)CodigoFuncion.LeerActualesInstantaneos, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Leer por separado el valor de la temperatura.
        /// </summary>
        public void leerTemperatura()
        {
            // Updates the Temp_Inst_* internals and temperaturaCongelada through manejador0x07.
            ejecutarFuncion((byte)CodigoFuncion.LeerTemperatura, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Leer por separado el valor de la presión.
        /// </summary>
        public void leerPresion()
        {
            // Updates the Pres_Inst_* internals and presionCongelada through manejador0x08.
            ejecutarFuncion((byte)CodigoFuncion.LeerPresion, TipoValidTrama.LRC);
        }

        public void leerPresionDiferencial()
        {
            // Updates the PresDiff_Inst_* internals and presionDiferencialCongelada through
            // manejador0x24.
            ejecutarFuncion((byte)CodigoFuncion.LeerPresionDiferencial, TipoValidTrama.LRC);
        }

        public void leerFechaHora()
        {
            // manejador0x0F reads the time first and then the date.
            ejecutarFuncion((byte)CodigoFuncion.LeerFechaHoraEquipo, TipoValidTrama.LRC);
        }

        public void escribirFechaHora()
        {
            // Sends Hora correctora and then Fecha correctora, the same order in which
            // manejador0x0F reads them. Unlike the other writes, this one does not pass
            // TimeOutEscritura.
            ejecutarFuncion((byte)CodigoFuncion.EscribirFechaHoraEquipo, TipoValidTrama.LRC);
        }

        public void leerPuertoEsclavo()
        {
            // manejador0x0D stores five single-byte settings of the slave port.
            ejecutarFuncion((byte)CodigoFuncion.LeerConfigPuertoEsclavo, TipoValidTrama.LRC);
        }

        public void escribirPuertoEsclavo()
        {
            // Sends the five slave-port variables. manejador0x0C syncs them when the reply is
            // accepted.
            ejecutarFuncion((byte)CodigoFuncion.EscribirConfigPuertoEsclavo, TimeOutEscritura, TipoValidTrama.LRC);
        }

        public void leerPuertoMaestro()
        {
            // manejador0x23 decodes fourteen master-port values.
            ejecutarFuncion((byte)CodigoFuncion.LeerConfigPuertoMaster, TipoValidTrama.LRC);
        }

        public void escribirPuertoMaestro()
        {
            // Sends all fourteen master-port variables, the counters included. The reply handler
            // is the same one used for the slave port.
            ejecutarFuncion((byte)CodigoFuncion.EscribirConfigPuertoMaster, TimeOutEscritura, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Este método refresca el puntero a la última alarma y descarga las útimas 12 alarmas.
        /// </summary>
        public void refrescarUltimasAlarmas()
        {
            // Reads the stored page pointer and sends it straight back through leerAlarmas. An
            // empty pointer becomes page 0.
            short pagina = PaginaAlarmas;
            leerAlarmas(pagina);
        }

        /// <summary>
        /// Descarga una lista de 12 alarmas. Descarga la pagina indicada.
        /// </summary>
        /// <param name="pagina">El número pagina de alarmas. La pagina cero es la más nueva.</param>
        public void leerAlarmas(short pagina)
        {
            ((VariableSimple)variable("Eventos y alarmas", "Internas", "Alaram_puntero")).Dato = pagina;
            // Writes the requested page into Alaram_puntero, which is the only parameter of
            // DescargarAlarmas, and then requests it. manejador0x2C replaces the Alarmas list with
            // that page and appends the same entries to auditAlarmas.
            ejecutarFuncion((byte)CodigoFuncion.DescargarAlarmas, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Este método retorna un objeto que contiene las últimas 12 alarmas leidas*.
        /// (* ver "refrescarUltimasAlarmas()" y "leerAlarmas(short pagina)").
        /// </summary>
        /// <returns></returns>
        public VariableLista Alarmas
        {
            // The as-cast gives null instead of throwing if the path resolves to something that is
            // not a VariableLista.
            get { return variable("Eventos y alarmas", "Alarmas", "Alarmas") as VariableLista; }
        }

        /// <summary>
        /// Este método refresca el puntero a la último evento y descarga los últimos 12 eventos.
        /// </summary>
        public void refrescarUltimosEventos()
        {
            // Same as refrescarUltimasAlarmas, for the event pointer.
            short pagina = PaginaEventos;
            leerEventos(pagina);
        }

        /// <summary>
        /// Descarga una lista 12 eventos. Descarga la pagina indicada.
        /// </summary>
        /// <param name="pagina">El número pagina de eventos. La pagina cero es la más nueva.</param>
        public void leerEventos(short pagina)
        {
            ((VariableSimple)variable("Eventos y alarmas", "Internas", "Evento_puntero")).Dato = pagina;
            // Writes the page into Evento_puntero, the parameter of DescargarEventos.
            // manejador0x29 replaces the Eventos list with that page and appends the same entries
            // to the audit list.
            ejecutarFuncion((byte)CodigoFuncion.DescargarEventos, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Este método retorna un objeto que contiene los últimos 12 eventos leidos*.
        /// (* ver "refrescarUltimosEventos()" y "leerEventos(short pagina)").
        /// </summary>
        /// <returns></returns>
        public VariableLista Eventos
        {
            // Holds only the page from the most recent event download; earlier pages are cleared
            // by the handler.
            get { return variable("Eventos y alarmas", "Eventos", "Eventos") as VariableLista; }
        }

        /// <summary>
        /// Este método te indica cúal fue la última página leida de eventos.
        /// </summary>
        public short ultimaPaginaLeidaDeEventos
        {
            // Requires that a page has been set by leerEventos first, because this cast has no
            // null fallback, unlike PaginaEventos.
            get { return (short)((VariableSimple)variable("Eventos y alarmas", "Internas", "Evento_puntero")).Dato; }
        }

        /// <summary>
        /// Este método te indica cúal fue la última página leida de alarmas.
        /// </summary>
        public short ultimaPaginaLeidaDeAlarmas
        {
            // Same precondition as ultimaPaginaLeidaDeEventos, applied to the alarm pointer.
            get { return (short)((VariableSimple)variable("Eventos y alarmas", "Internas", "Alaram_puntero")).Dato; }
        }

        public void leerPunterosDeHistoricos()
        {
            // Fills Puntero Diario and Puntero Horario in the Punteros group. These are separate
            // from the *_registro_* internals that drive downloads.
            ejecutarFuncion((byte)CodigoFuncion.LeerPunteroHistoricos, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Contiene los 35 registros de históricos diarios.
        /// </summary>
        public VariableLista HistoricoDiarios
        {
            // Filled only by the daily download handlers and cleared at the start of each daily
            // download.
            get { return (VariableLista)variable("Históricos", "Diarios", "Diarios"); }
        }

        /// <summary>
        /// Indica desde que registro se pide la descarga.
        /// </summary>
        public short regHistoricoDiarioDesde
        {
            get
            {
                short ret = 0;
                // Same pattern for all nine range properties below: an empty variable reads as 0,
                // and the setter only changes the local variable.
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Diarios_registro_desde");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Diarios_registro_desde")).Dato = value;
            }
        }

        /// <summary>
        /// Indica hasta que registro se pide la descarga.
        /// </summary>
        public short regHistoricoDiarioHasta
        {
            get
            {
                short ret = 0;
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Diarios_registro_hasta");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Diarios_registro_hasta")).Dato = value;
            }
        }

        /// <summary>
        /// Indica cuál es el último registro que se obtuvo del equipo.
        /// </summary>
        public short regHistoricoDiarioUltimo
        {
            get
            {
                // Acts as the moving cursor during a download. It is set to desde at the start,
                // carried as the parameter of each request, and advanced by the reply handler by
                // the number of records it decoded.
                short ret = 0;
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Diarios_registro_ultimo");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Diarios_registro_ultimo")).Dato = value;
            }
        }

        /// <summary>
        /// Contiene los registros de históricos horarios.
        /// </summary>
        public VariableLista HistoricoHorarios
        {
            // Filled by manejador0x0B and manejador0x2B and cleared at the start of each hourly
            // download.
            get { return (VariableLista)variable("Históricos", "Horarios", "Horarios"); }
        }

        /// <summary>
        /// Indica desde que registro se pide la descarga.
        /// </summary>
        public short regHistoricoHorarioDesde
        {
            get
            {
                short ret = 0;
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Horarios_registro_desde");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Horarios_registro_desde")).Dato = value;
            }
        }

        /// <summary>
        /// Indica hasta que registro se pide la descarga.
        /// </summary>
        public short regHistoricoHorarioHasta
        {
            get
            {
                short ret = 0;
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Horarios_registro_hasta");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Horarios_registro_hasta")).Dato = value;
            }
        }

        /// <summary>
        /// Indica cuál es el último registro que se obtuvo del equipo.
        /// </summary>
        public short regHistoricoHorarioUltimo
        {
            get
            {
                short ret = 0;
                // Cursor for the hourly download, carried by DescargarRegHistHorario and
                // DescargarCuatroRegHistHorario and advanced by their handlers.
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Horarios_registro_ultimo");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Horarios_registro_ultimo")).Dato = value;
            }
        }

        public VariableLista HistDiaCroma
        {
            // Lives in its own group, "Diarios Cromatografía", while using the same list name
            // "Diarios" as the plain daily history.
            get { return (VariableLista)variable("Históricos", "Diarios Cromatografía", "Diarios"); }
        }

        public short regHistCromaDiaDesde
        {
            get
            {
                short ret = 0;
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Diarios_Croma_reg_desde");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Diarios_Croma_reg_desde")).Dato = value;
            }
        }

        public short regHistCromaDiaHasta
        {
            get
            {
                short ret = 0;
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Diarios_Croma_reg_hasta");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Diarios_Croma_reg_hasta")).Dato = value;
            }
        }

        public short regHistCromaDiaUltimo
        {
            get
            {
                short ret = 0;
                // Cursor for the daily chromatography download. manejador0x27 advances it by one
                // per reply.
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Diarios_Croma_reg_ultimo");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Diarios_Croma_reg_ultimo")).Dato = value;
            }
        }

        public VariableLista HistHoraCroma
        {
            // Filled one record per reply by manejador0x28.
            get { return (VariableLista)variable("Históricos", "Horarios Cromatografía", "Horarios"); }
        }

        public short regHistCromaHoraDesde
        {
            get
            {
                short ret = 0;
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Horarios_Croma_reg_desde");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Horarios_Croma_reg_desde")).Dato = value;
            }
        }

        public short regHistCromaHoraHasta
        {
            get
            {
                short ret = 0;
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Horarios_Croma_reg_hasta");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Horarios_Croma_reg_hasta")).Dato = value;
            }
        }

        public short regHistCromaHoraUltimo
        {
            get
            {
                short ret = 0;
                // Cursor for the hourly chromatography download. manejador0x28 advances it by one
                // per reply.
                VariableSimple v = (VariableSimple)variable("Históricos", "Internas", "Horarios_Croma_reg_ultimo");
                if (v.Dato != null)
                    ret = (short)v.Dato;

                return ret;
            }
            set
            {
                ((VariableSimple)variable("Históricos", "Internas", "Horarios_Croma_reg_ultimo")).Dato = value;
            }
        }

        public override bool leerRegistrosHistoricosDiarios(short desde, short hasta)
        {
            bool ret = true;
            // The range is inclusive. For example, desde 3 and hasta 12 give 10 records; hasta one
            // below desde gives 0, and anything lower gives a negative count.
            int cantidadRegDescargar = hasta - desde + 1;

            List<byte> codigosFuncionAUsar = new List<byte>();
            // A negative count only sets the return value to false. The method still clears the
            // list, stores the range and runs a sequence with no codes.
            if (cantidadRegDescargar < 0)
                ret = false;

            if (cantidadRegDescargar > 0)
            {
                // These two arrays run in parallel. Each element of the array returned by
                // dividirEntre is used as an index into them: 0 picks the four-record code and 1
                // the single-record code. The order of the returned indices is the order in which
                // requests are made.
                byte[] cantRegPorFuncion = new byte[] { 4, 1 };
                byte[] codigosFuncionPorFuncion = new byte[] { (byte)CodigoFuncion.DescargarCuatroRegHistDiario, (byte)CodigoFuncion.DescargarRegHistDiario };
                int[] cuantosDeCadaFuncionVanAUsar = UCV_117.dividirEntre(cantidadRegDescargar, cantRegPorFuncion);

                for (int i = 0; i < cuantosDeCadaFuncionVanAUsar.Length; i++)
                {
                    codigosFuncionAUsar.Add(codigosFuncionPorFuncion[cuantosDeCadaFuncionVanAUsar[i]]);
                }
            }

            // Cleared before the sequence starts, so the handlers append only this range's
            // records.
            HistoricoDiarios.BorrarTodasEntradas();
            this.regHistoricoDiarioDesde = desde;
            this.regHistoricoDiarioHasta = hasta;
            // The cursor starts at desde and is the parameter each request carries. manejador0x2A
            // adds 4 and manejador0x0A adds 1 after decoding, so the next request asks for the
            // record that follows.
            this.regHistoricoDiarioUltimo = desde;

            // Replaces any earlier sequence reference. The sequence receives this object so it can
            // run each code through it.
            secDescargar = new Secuencia(codigosFuncionAUsar.ToArray(), this);
            // Adds the progress delegate as it stands now; a null event adds nothing.
            secDescargar.InfoProgreso += ProgresHistDiario;
            secDescargar.EnInicio += InicioDescarga;
            secDescargar.EnFinal += FinDescarga;
            secDescargar.EnCancelada += DescargaCancelada;
            // Success or failure of the download is reported through the three completion events
            // attached just above.
            secDescargar.Ejecutar(TipoValidTrama.LRC);

            // The result only reflects the range check. The outcome of the download arrives
            // through OnFinDescargaHistorico or OnCancelarDescargaHistorico.
            return ret;
        }

        public override bool leerRegistrosHistoricosHorarios(short desde, short hasta)
        {
            bool ret = true;
            // Same flow as the daily download, on the hourly list and the Horarios_registro_*
            // internals. The replies go to manejador0x2B for four records and to manejador0x0B for
            // one.
            int cantidadRegDescargar = hasta - desde + 1;
            List<byte> codigosFuncionAUsar = new List<byte>();

            if (cantidadRegDescargar < 0)
                ret = false;

            if (cantidadRegDescargar > 0)
            {
                byte[] cantRegPorFuncion = new byte[] { 4, 1 };
                byte[] codigosFuncionPorFuncion = new byte[] { (byte)CodigoFuncion.DescargarCuatroRegHistHorario, (byte)CodigoFuncion.DescargarRegHistHorario };
                int[] cuantosDeCadaFuncionVanAUsar = UCV_117.dividirEntre(cantidadRegDescargar, cantRegPorFuncion);

                for (int i = 0; i < cuantosDeCadaFuncionVanAUsar.Length; i++)
                {
                    codigosFuncionAUsar.Add(codigosFuncionPorFuncion[cuantosDeCadaFuncionVanAUsar[i]]);
                }
            }


            // Cleared before the sequence starts, so only this range's hourly records are present
            // afterwards.
            HistoricoHorarios.BorrarTodasEntradas();
            this.regHistoricoHorarioDesde = desde;
            this.regHistoricoHorarioHasta = hasta;
            this.regHistoricoHorarioUltimo = desde;

            secDescargar = new Secuencia(codigosFuncionAUsar.ToArray(), this);
            secDescargar.InfoProgreso += ProgresHistHorario;
            secDescargar.EnInicio += InicioDescarga;
            secDescargar.EnFinal += FinDescarga;
            secDescargar.EnCancelada += DescargaCancelada;
            secDescargar.Ejecutar(TipoValidTrama.LRC);

            return ret;
        }

        public bool leerRegistrosCromaDiarios(short desde, short hasta)
        {
            bool ret = true;
            int cantidadRegDescargar = hasta - desde + 1;

            List<byte> codigosFuncionAUsar = new List<byte>();
            if (cantidadRegDescargar < 0)
                ret = false;

            if (cantidadRegDescargar > 0)
            {
                // Only one code exists here, so every index from dividirEntre must be 0, and each
                // request downloads a single record through manejador0x27.
                byte[] cantRegPorFuncion = new byte[] { 1 };
                byte[] codigosFuncionPorFuncion = new byte[] { (byte)CodigoFuncion.DescargarHistDiaCroma };
                int[] cuantosDeCadaFuncionVanAUsar = UCV_117.dividirEntre(cantidadRegDescargar, cantRegPorFuncion);

                for (int i = 0; i < cuantosDeCadaFuncionVanAUsar.Length; i++)
                {
                    codigosFuncionAUsar.Add(codigosFuncionPorFuncion[cuantosDeCadaFuncionVanAUsar[i]]);
                }
            }

            HistDiaCroma.BorrarTodasEntradas();
            this.regHistCromaDiaDesde = desde;
            this.regHistCromaDiaHasta = hasta;
            this.regHistCromaDiaUltimo = desde;

            secDescargar = new Secuencia(codigosFuncionAUsar.ToArray(), this);
            // Daily and hourly chromatography downloads share ProgresHistCroma.
            secDescargar.InfoProgreso += ProgresHistCroma;
            secDescargar.EnInicio += InicioDescarga;
            secDescargar.EnFinal += FinDescarga;
            secDescargar.EnCancelada += DescargaCancelada;
            secDescargar.Ejecutar(TipoValidTrama.LRC);

            return ret;
        }

        public bool leerRegistrosCromaHorarios(short desde, short hasta)
        {
            bool ret = true;
            int cantidadRegDescargar = hasta - desde + 1;

            List<byte> codigosFuncionAUsar = new List<byte>();
            if (cantidadRegDescargar < 0)
                ret = false;

            if (cantidadRegDescargar > 0)
            {
                // Same single-code arrangement as the daily chromatography download. Replies go to
                // manejador0x28.
                byte[] cantRegPorFuncion = new byte[] { 1 };
                byte[] codigosFuncionPorFuncion = new byte[] { (byte)CodigoFuncion.DescargarHistHoraCroma };
                int[] cuantosDeCadaFuncionVanAUsar = UCV_117.dividirEntre(cantidadRegDescargar, cantRegPorFuncion);

                for (int i = 0; i < cuantosDeCadaFuncionVanAUsar.Length; i++)
                {
                    codigosFuncionAUsar.Add(codigosFuncionPorFuncion[cuantosDeCadaFuncionVanAUsar[i]]);
                }
            }

            HistHoraCroma.BorrarTodasEntradas();
            this.regHistCromaHoraDesde = desde;
            this.regHistCromaHoraHasta = hasta;
            // Cursor for the hourly chromatography records. manejador0x28 increments it once per
            // reply.
            this.regHistCromaHoraUltimo = desde;

            secDescargar = new Secuencia(codigosFuncionAUsar.ToArray(), this);
            secDescargar.InfoProgreso += ProgresHistCroma;
            secDescargar.EnInicio += InicioDescarga;
            secDescargar.EnFinal += FinDescarga;
            secDescargar.EnCancelada += DescargaCancelada;
            secDescargar.Ejecutar(TipoValidTrama.LRC);

            return ret;
        }

        public override void cancelarDescargaHistorico()
        {
            // Does nothing when no download is running. The reference itself is cleared in
            // DescargaCancelada when the sequence raises EnCancelada.
            if (secDescargar != null)
                secDescargar.Cancelar();
        }

        /// <summary>
        /// Indica se el protocolo de comunicación toma si esta vaciando históricos.
        /// </summary>
        /// <returns></returns>
        public override bool estoyDescargandoHistoricos()
        {
            bool ret = false;
            // A null reference and a sequence that has stopped both count as not downloading.
            if (secDescargar != null)
                ret = secDescargar.estaEjecutando;

            return ret;
        }

        #region Calibración Temperatura

        /// <summary>
        /// Lee la curva de calibración de temperatura en UI y los valores en A/D.
        /// </summary>
        public void leerCalibTemperatura()
        {
            // manejador0x11 rebuilds the five curve entries from the reply.
            ejecutarFuncion((byte)CodigoFuncion.LeerCalibracionTemperatura, TipoValidTrama.LRC);
        }

        public void escribirCalibTemperatura()
        {
            // Sends the whole temperature curve variable as the single parameter. manejador0x10
            // syncs it when the reply is accepted.
            ejecutarFuncion((byte)CodigoFuncion.EscribirCalibTemperatura, TimeOutEscritura, TipoValidTrama.LRC);
        }

        public void congelarTemperatura(float temp)
        {
            // The value to freeze goes into the Temp internal, and the A/D internal is set to 0.
            // Both are parameters of CongelarTemperatura. temperaturaCongelada becomes true only
            // when manejador0x14 sees 6 in the second reply byte.
            VariableSimple v1 = variableSimple("Cálculo y Sistema", "Internas", "Temp");
            v1.Dato = temp;

            VariableSimple v2 = variableSimple("Cálculo y Sistema", "Internas", "T_AD");
            ushort zero = 0;
            v2.Dato = zero;

            ejecutarFuncion((byte)CodigoFuncion.CongelarTemperatura, TipoValidTrama.LRC);
        }

        public void descongelarTemperatura()
        {
            // manejador0x15 clears temperaturaCongelada only when the second reply byte is 6.
            ejecutarFuncion((byte)CodigoFuncion.DescongelarTemperatura, TipoValidTrama.LRC);
        }

        public bool TemperaturaCongelada
        {
            // Reflects the last freeze or unfreeze acknowledgement, or the last temperature read,
            // whichever came later.
            get { return temperaturaCongelada; }
        }

        public CalibracionHistorica CalibracionTemperatura
        {
            // manejador0x11 fills it with five entries, each holding a value and A/D pair for two
            // curves. The report reads them back through Primera and Segunda.
            get { return (CalibracionHistorica)variable("Calibración Temperatura", "Curva calibración", "Temperatura"); }
        }

        public ushort TemperaturaAD
        {
            // Unboxes the UInt16 stored by manejador0x07, so leerTemperatura must have run before
            // this is read.
            get { return (ushort)((VariableSimple)variable("Actuales", "Instant", "Temp_Inst_AD")).Dato; }
        }

        public float TemperaturaValor
        {
            // Unboxes the float stored by manejador0x07. It has the same precondition as
            // TemperaturaAD.
            get { return (float)((VariableSimple)variable("Actuales", "Instant", "Temp_Inst_Valor")).Dato; }
        }

        public void leerCeroSpanTemperatura()
        {
            // manejador0x21 reads the zero and span values as two floats.
            ejecutarFuncion((byte)CodigoFuncion.LeerCeroSpanTemp, TipoValidTrama.LRC);
        }

        public void escribirCeroSpanTemperatura()
        {
            // Sends the zero and span values. manejador0x20 syncs them when the reply is accepted.
            ejecutarFuncion((byte)CodigoFuncion.EscribirCeroSpanTemp, TimeOutEscritura, TipoValidTrama.LRC);
        }

        #endregion Calibración Temperatura

        #region Calibración Presión

        public void leerCalibPresion()
        {
            // manejador0x13 rebuilds the pressure curve with the same layout as the temperature
            // curve.
            ejecutarFuncion((byte)CodigoFuncion.LeerCalibracionPresion, TipoValidTrama.LRC);
        }

        public void escribirCalibPresion()
        {
            // Sends the pressure curve. manejador0x12 syncs it when the reply is accepted.
            ejecutarFuncion((byte)CodigoFuncion.EscribirCalibPresion, TimeOutEscritura, TipoValidTrama.LRC);
        }

        public void congelarPresion(float presion)
        {
            // Same sequence as congelarTemperatura, using the Presión and P_AD internals.
            // presionCongelada changes only through manejador0x16.
            VariableSimple v1 = variableSimple("Cálculo y Sistema", "Internas", "Presión");
            v1.Dato = presion;

            VariableSimple v2 = variableSimple("Cálculo y Sistema", "Internas", "P_AD");
            ushort zero = 0;
            v2.Dato = zero;

            ejecutarFuncion((byte)CodigoFuncion.CongelarPresion, TipoValidTrama.LRC);
        }

        public void descongelarPresion()
        {
            // manejador0x17 clears presionCongelada only when the second reply byte is 6.
            ejecutarFuncion((byte)CodigoFuncion.DescongelarPresion, TipoValidTrama.LRC);
        }

        public bool PresionCongelada
        {
            get { return presionCongelada; }
        }

        public CalibracionHistorica CalibracionPresion
        {
            get { return (CalibracionHistorica)variable("Calibración Presión", "Curva calibración", "Presión"); }
        }

        public ushort PresionAD
        {
            // Requires a prior leerPresion, which stores this value as a UInt16.
            get { return (ushort)((VariableSimple)variable("Actuales", "Instant", "Pres_Inst_AD")).Dato; }
        }

        public float PresionValor
        {
            get { return (float)((VariableSimple)variable("Actuales", "Instant", "Pres_Inst_Valor")).Dato; }
        }

        public void leerCeroSpanPresion()
        {
            // manejador0x1F stores the zero and span values as two floats.
            ejecutarFuncion((byte)CodigoFuncion.LeerCeroSpanPresion, TipoValidTrama.LRC);
        }

        public void escribirCeroSpanPresion()
        {
            // manejador0x1E syncs the pressure zero and span values when the reply is accepted.
            ejecutarFuncion((byte)CodigoFuncion.EscribirCeroSpanPresion, TimeOutEscritura, TipoValidTrama.LRC);
        }

        #endregion Calibración Temperatura

        #region Calibración Presión Diferencial

        public void leerCalibPresionDiferencial()
        {
            // manejador0x1B rebuilds the differential pressure curve, labelling its points "Pres.
            // Dif. 1" to "Pres. Dif. 5".
            ejecutarFuncion((byte)CodigoFuncion.LeerCalibracionPresionDiferencial, TipoValidTrama.LRC);
        }

        public void escribirCalibPresionDiferencial()
        {
            ejecutarFuncion((byte)CodigoFuncion.EscribirCalibPresionDiferencial, TimeOutEscritura, TipoValidTrama.LRC);
        }

        public void congelarPresionDiferencial(float presion)
        {
            // Same sequence as the other freeze methods, using the PresiónDiff and PDIFF_AD
            // internals. Here the zero is boxed as a float.
            VariableSimple v1 = variableSimple("Cálculo y Sistema", "Internas", "PresiónDiff");
            v1.Dato = presion;

            VariableSimple v2 = variableSimple("Cálculo y Sistema", "Internas", "PDIFF_AD");
            float zero = 0;
            v2.Dato = zero;

            ejecutarFuncion((byte)CodigoFuncion.CongelarPresionDiferencial, TipoValidTrama.LRC);
        }

        public void descongelarPresionDiferencial()
        {
            // manejador0x19 clears presionDiferencialCongelada only when the second reply byte is
            // 6.
            ejecutarFuncion((byte)CodigoFuncion.DescongelarPresionDiferencial, TipoValidTrama.LRC);
        }

        public bool PresionDiferencialCongelada
        {
            get { return presionDiferencialCongelada; }
        }

        public CalibracionHistorica CalibracionPresionDiferencial
        {
            get { return (CalibracionHistorica)variable("Calibración Presión Diferencial", "Curva calibración", "Presión Diferencial"); }
        }

        public ushort PresionDiferencialAD
        {
            // Requires a prior leerPresionDiferencial, which stores this value as a UInt16.
            get { return (ushort)((VariableSimple)variable("Actuales", "Instant", "PresDiff_Inst_AD")).Dato; }
        }

        public float PresionDiferencialValor
        {
            get { return (float)((VariableSimple)variable("Actuales", "Instant", "PresDiff_Inst_Valor")).Dato; }
        }

        public void leerCeroSpanPresionDiferencial()
        {
            // The enum member names use "Spam", and these calls must keep that spelling to compile
            // against them.
            ejecutarFuncion((byte)CodigoFuncion.LeerCeroSpamPresionDiferencial, TipoValidTrama.LRC);
        }

        public void escribirCeroSpanPresionDiferencial()
        {
            // manejador0x1C syncs the differential zero and span values when the reply is
            // accepted.
            ejecutarFuncion((byte)CodigoFuncion.EscribirCeroSpamPresionDiferencial, TimeOutEscritura, TipoValidTrama.LRC);
        }

        #endregion Calibración Temperatura

        #endregion Leer funciones

        #region Reporte auditable

        /// <summary>
        /// Si es que has hecho un reporte auditable, este método lo crea a partir del recurso XML interno.
        /// </summary>
        /// <returns></returns>
        public Reporte reporteAuditable()
        {
            // Clears both audit lists, so only alarm and event pages downloaded after this call
            // appear in the report. A full report therefore needs this call, then leerAlarmas or
            // leerEventos for the wanted pages, then confeccionarAuditable.
            auditAlarmas.BorrarTodasEntradas();
            auditEventos.BorrarTodasEntradas();


            // The template comes from an embedded resource. The handlers attached below write each
            // produced line to r.Salida and close it at the end, so the caller must assign Salida
            // before confeccionar runs.
            Reporte r = new Reporte(Correctoras.Properties.Resources.CFI103_reporteAuditable);
            r.OnComienzo += new ReporteComienzo(reporteAuditComienzo);
            r.OnError += new ReporteError(reporteAuditError);
            r.OnFinal += new ReporteFin(reporteAuditFin);
            r.OnNuevaLinea += new ReporteNuevaLinea(reporteConfigNuevaLinea);

            // Kept so HaciendoReporteAuditable can follow its Terminado flag.
            rpAudit = r;
            return r;
        }

        public void confeccionarAuditable(Reporte r)
        {
            // The header and the first section are always filled. Each later block is filled only
            // when the template marks its section as printable, and r.confeccionar runs last, once
            // every value is set.
            this.confeccionarEncabezado(r);
            this.confeccionarPrimeraSeccion(r);


            // A single "configuracion" key gates seven blocks: current values, hourly and daily
            // totals, three calibrations and the gas composition.
            if (r.esImprimible("configuracion"))
            {
                this.confeccionarRegistroActual(r);
                this.confeccionarHorarios(r);
                this.confeccionarDiarios(r);

                this.confeccionarCalbTemp(r);
                this.confeccionarCalbPress(r);
                this.confeccionarCalbPressDiff(r);

                this.confeccionarCromatografia(r);
            }

            if (r.esImprimible("alarmas"))
            {
                // Uses auditAlarmas rather than the Alarmas display list, so every alarm page read
                // since reporteAuditable is included, not just the last one.
                this.confeccionarListaAlarmas(r);
            }

            if (r.esImprimible("eventos"))
            {
                // Uses the audit event list, which collects every event page read since
                // reporteAuditable.
                this.confeccionarListaEventos(r);
            }

            if (r.esImprimible("historicos_diarios"))
            {
                // Prints whatever the last daily download left in HistoricoDiarios. Nothing in the
                // report code starts a download.
                this.confeccionarHistoricosDiarios(r);
            }

            if (r.esImprimible("historicos_horarios"))
            {
                this.confeccionarHistoricosHorarios(r);
            }

            if (r.esImprimible("historicos_croma_diarios"))
            {
                this.confeccionarHistoricosCromaDiarios(r);
            }

            if (r.esImprimible("historicos_croma_horarios"))
            {
                this.confeccionarHistoricosCromaHorarios(r);
            }

            // Produces the output only after all variables and rows above have been supplied.
            r.confeccionar();
        }

        private void confeccionarEncabezado(Reporte r)
        {
            // The PC clock is printed first, then the device clock via fechaHora. When the device
            // date is invalid, fechaHora returns DateTime.Now, so both pairs then show PC time.
            r.cambiarValorVariable("pc_fecha", String.Format("{0:dd/MM/yyyy}", DateTime.Now));
            r.cambiarValorVariable("pc_hora", String.Format("{0:HH:mm:ss}", DateTime.Now));

            // fechaHora is evaluated separately for the date and for the time.
            r.cambiarValorVariable("cfi_fecha", String.Format("{0:dd/MM/yyyy}", fechaHora()));
            r.cambiarValorVariable("cfi_hora", String.Format("{0:HH:mm:ss}", fechaHora()));
            r.cambiarValorVariable("cfi_firmware", firmware());
        }

        private void confeccionarPrimeraSeccion(Reporte r)
        {
            // Every value in this section unboxes a Dato filled by leerConfiguracion, so that read
            // must have completed before the report is built.
            r.cambiarValorVariable("medidor_presion", MedidorPresion);
            // Rounded to the variable's Presicion, which agregarCalculoSistema sets to one decimal
            // for this limit.
            r.cambiarValorVariable("limite_inforior", Utilidades.round((float)LimiteInferiorPresDiff.Dato, (int)LimiteInferiorPresDiff.Presicion));
            r.cambiarValorVariable("limite_inforior_u", LimiteInferiorPresDiff.Unidad);
            // A Dato of 6 prints as "06:00". Only the hour comes from the device; the minutes are
            // always "00".
            r.cambiarValorVariable("hcontrato", String.Format("{0:00}", HoraContrato.Dato) + ":00");
            r.cambiarValorVariable("diametro_placa", Utilidades.round((float)DiametroPlaca.Dato, (int)DiametroPlaca.Presicion));
            r.cambiarValorVariable("diametro_placa_u", DiametroPlaca.Unidad);
            r.cambiarValorVariable("diametro_caño", Utilidades.round((float)DiametroCano.Dato, (int)DiametroCano.Presicion));
            r.cambiarValorVariable("diametro_caño_u", DiametroCano.Unidad);
            // Atmospheric pressure, base pressure and base temperature are passed unrounded,
            // unlike the other numeric values in this section.
            r.cambiarValorVariable("pres_atmos", PresionAtmosferica.Dato);
            r.cambiarValorVariable("pres_atmos_u", PresionAtmosferica.Unidad);
            r.cambiarValorVariable("pres_base", PresionBase.Dato);
            r.cambiarValorVariable("pres_base_u", PresionBase.Unidad);
            r.cambiarValorVariable("temp_base", TemperaturaBase.Dato);
            r.cambiarValorVariable("temp_base_u", TemperaturaBase.Unidad);

            r.cambiarValorVariable("fecha", String.Format("{0:dd/MM/yyyy}", fechaHora()));
            r.cambiarValorVariable("hora", String.Format("{0:HH:mm:ss}", fechaHora()));
            r.cambiarValorVariable("id", ID);
            // Holds the UInt32 decoded by manejador0x03, printed in decimal.
            r.cambiarValorVariable("numero_serie", NumeroSerie.Dato.ToString());
        }

        private void confeccionarRegistroActual(Reporte r)
        {
            // Every value here comes from the Instantáneos group filled by
            // leerActualesInstantaneos and is rounded to the Presicion set in agregarActuales.
            VariableSimple v = (VariableSimple)variable("Actuales", "Instantáneos", "Presión");
            r.cambiarValorVariable("actual_presion", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("actual_presion_u", v.Unidad);
            v = (VariableSimple)variable("Actuales", "Instantáneos", "Presión diferencial");
            r.cambiarValorVariable("actual_presion_diff", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("actual_presion_diff_u", v.Unidad);
            v = (VariableSimple)variable("Actuales", "Instantáneos", "Temperatura");
            r.cambiarValorVariable("actual_temp", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("actual_temp_u", v.Unidad);
            v = (VariableSimple)variable("Actuales", "Instantáneos", "Caudal corregido");
            r.cambiarValorVariable("actual_corregido", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("actual_corregido_u", v.Unidad);
            // The flow corrected to 9300 Kcal/m3 goes into the keys actual_sincorregido and
            // actual_sincorregido_u.
            v = (VariableSimple)variable("Actuales", "Instantáneos", "Caudal corregido a 9300 Kcal/m3");
            r.cambiarValorVariable("actual_sincorregido", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("actual_sincorregido_u", v.Unidad);
            // Fpv and SpGr are printed without a unit key.
            v = (VariableSimple)variable("Actuales", "Instantáneos", "Fpv");
            r.cambiarValorVariable("actual_fpv", Utilidades.round((float)v.Dato, (int)v.Presicion));
            v = (VariableSimple)variable("Actuales", "Instantáneos", "HeatVal");
            r.cambiarValorVariable("actual_heatval", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("actual_heatval_u", v.Unidad);
            v = (VariableSimple)variable("Actuales", "Instantáneos", "SpGr");
            r.cambiarValorVariable("actual_spgr", Utilidades.round((float)v.Dato, (int)v.Presicion));
        }

        private void confeccionarHorarios(Reporte r)
        {
            // Hourly accumulated volumes, decoded by manejador0x06 as its eighth and ninth floats.
            VariableSimple v = (VariableSimple)variable("Actuales", "Acumulado Horario", "Vol. corregido acumulado");
            r.cambiarValorVariable("horario_vstd", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("horario_vstd_u", v.Unidad);
            v = (VariableSimple)variable("Actuales", "Acumulado Horario", "Vol. corregido a 9300 Kcal/m3");
            r.cambiarValorVariable("horario_vscorregir", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("horario_vscorregir_u", v.Unidad);
        }

        private void confeccionarDiarios(Reporte r)
        {
            // Daily accumulated volumes, decoded by manejador0x06 as its last two floats.
            VariableSimple v = (VariableSimple)variable("Actuales", "Acumulado Diario", "Vol. corregido acumulado");
            r.cambiarValorVariable("diario_vstd", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("diario_vstd_u", v.Unidad);
            v = (VariableSimple)variable("Actuales", "Acumulado Diario", "Vol. corregido a 9300 Kcal/m3");
            r.cambiarValorVariable("diario_vscorregir", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("diario_vscorregir_u", v.Unidad);
        }

        private void confeccionarCalbTemp(Reporte r)
        {
            VariableSimple v1 = variableSimple("Calibración Temperatura", "Cero y span", "Cero");
            // Zero and span are rounded to whole units regardless of the variable's Presicion.
            r.cambiarValorVariable("temp_limite_inf", Utilidades.round((float)v1.Dato, 0));
            r.cambiarValorVariable("temp_limite_inf_u", v1.Unidad);
            VariableSimple v2 = variableSimple("Calibración Temperatura", "Cero y span", "Span");
            r.cambiarValorVariable("temp_limite_sup", Utilidades.round((float)v2.Dato, 0));
            r.cambiarValorVariable("temp_limite_sup_u", v2.Unidad);

            // Five points per curve, indices 0 to 4, each with a value and an A/D count. The
            // format "{0,5:0}" right-aligns to five characters with no decimals, so 23.6 prints as
            // "   24".
            Calibracion curva = CalibracionTemperatura.Primera;
            r.cambiarValorVariable("actual0_temp_1", String.Format("{0,5:0}", curva.valor(0)));
            r.cambiarValorVariable("actual0_temp_1_ad", String.Format("{0,5:0}", curva.adc(0)));
            r.cambiarValorVariable("actual0_temp_2", String.Format("{0,5:0}", curva.valor(1)));
            r.cambiarValorVariable("actual0_temp_2_ad", String.Format("{0,5:0}", curva.adc(1)));
            r.cambiarValorVariable("actual0_temp_3", String.Format("{0,5:0}", curva.valor(2)));
            r.cambiarValorVariable("actual0_temp_3_ad", String.Format("{0,5:0}", curva.adc(2)));
            r.cambiarValorVariable("actual0_temp_4", String.Format("{0,5:0}", curva.valor(3)));
            r.cambiarValorVariable("actual0_temp_4_ad", String.Format("{0,5:0}", curva.adc(3)));
            r.cambiarValorVariable("actual0_temp_5", String.Format("{0,5:0}", curva.valor(4)));
            r.cambiarValorVariable("actual0_temp_5_ad", String.Format("{0,5:0}", curva.adc(4)));
            // The second curve fills the actual1_* keys with the same five-point layout.
            curva = CalibracionTemperatura.Segunda;
            r.cambiarValorVariable("actual1_temp_1", String.Format("{0,5:0}", curva.valor(0)));
            r.cambiarValorVariable("actual1_temp_1_ad", String.Format("{0,5:0}", curva.adc(0)));
            r.cambiarValorVariable("actual1_temp_2", String.Format("{0,5:0}", curva.valor(1)));
            r.cambiarValorVariable("actual1_temp_2_ad", String.Format("{0,5:0}", curva.adc(1)));
            r.cambiarValorVariable("actual1_temp_3", String.Format("{0,5:0}", curva.valor(2)));
            r.cambiarValorVariable("actual1_temp_3_ad", String.Format("{0,5:0}", curva.adc(2)));
            r.cambiarValorVariable("actual1_temp_4", String.Format("{0,5:0}", curva.valor(3)));
            r.cambiarValorVariable("actual1_temp_4_ad", String.Format("{0,5:0}", curva.adc(3)));
            r.cambiarValorVariable("actual1_temp_5", String.Format("{0,5:0}", curva.valor(4)));
            r.cambiarValorVariable("actual1_temp_5_ad", String.Format("{0,5:0}", curva.adc(4)));
        }

        private void confeccionarCalbPress(Reporte r)
        {
            VariableSimple v1 = variableSimple("Calibración Presión", "Cero y span", "Cero");
            // Same layout as the temperature calibration block, with pres_* keys.
            r.cambiarValorVariable("pres_limite_inf", Utilidades.round((float)v1.Dato, 0));
            r.cambiarValorVariable("pres_limite_inf_u", v1.Unidad);
            VariableSimple v2 = variableSimple("Calibración Presión", "Cero y span", "Span");
            r.cambiarValorVariable("pres_limite_sup", Utilidades.round((float)v2.Dato, 0));
            r.cambiarValorVariable("pres_limite_sup_u", v2.Unidad);

            Calibracion curva = CalibracionPresion.Primera;
            r.cambiarValorVariable("actual0_pres_1", String.Format("{0,5:0}", curva.valor(0)));
            r.cambiarValorVariable("actual0_pres_1_ad", String.Format("{0,5:0}", curva.adc(0)));
            r.cambiarValorVariable("actual0_pres_2", String.Format("{0,5:0}", curva.valor(1)));
            r.cambiarValorVariable("actual0_pres_2_ad", String.Format("{0,5:0}", curva.adc(1)));
            r.cambiarValorVariable("actual0_pres_3", String.Format("{0,5:0}", curva.valor(2)));
            r.cambiarValorVariable("actual0_pres_3_ad", String.Format("{0,5:0}", curva.adc(2)));
            r.cambiarValorVariable("actual0_pres_4", String.Format("{0,5:0}", curva.valor(3)));
            r.cambiarValorVariable("actual0_pres_4_ad", String.Format("{0,5:0}", curva.adc(3)));
            r.cambiarValorVariable("actual0_pres_5", String.Format("{0,5:0}", curva.valor(4)));
            r.cambiarValorVariable("actual0_pres_5_ad", String.Format("{0,5:0}", curva.adc(4)));
            curva = CalibracionPresion.Segunda;
            r.cambiarValorVariable("actual1_pres_1", String.Format("{0,5:0}", curva.valor(0)));
            r.cambiarValorVariable("actual1_pres_1_ad", String.Format("{0,5:0}", curva.adc(0)));
            r.cambiarValorVariable("actual1_pres_2", String.Format("{0,5:0}", curva.valor(1)));
            r.cambiarValorVariable("actual1_pres_2_ad", String.Format("{0,5:0}", curva.adc(1)));
            r.cambiarValorVariable("actual1_pres_3", String.Format("{0,5:0}", curva.valor(2)));
            r.cambiarValorVariable("actual1_pres_3_ad", String.Format("{0,5:0}", curva.adc(2)));
            r.cambiarValorVariable("actual1_pres_4", String.Format("{0,5:0}", curva.valor(3)));
            r.cambiarValorVariable("actual1_pres_4_ad", String.Format("{0,5:0}", curva.adc(3)));
            r.cambiarValorVariable("actual1_pres_5", String.Format("{0,5:0}", curva.valor(4)));
            r.cambiarValorVariable("actual1_pres_5_ad", String.Format("{0,5:0}", curva.adc(4)));
        }

        private void confeccionarCalbPressDiff(Reporte r)
        {
            VariableSimple v1 = variableSimple("Calibración Presión Diferencial", "Cero y span", "Cero");
            // Same layout again, with pedif_* keys for differential pressure.
            r.cambiarValorVariable("pedif_limite_inf", Utilidades.round((float)v1.Dato, 0));
            r.cambiarValorVariable("pedif_limite_inf_u", v1.Unidad);
            VariableSimple v2 = variableSimple("Calibración Presión Diferencial", "Cero y span", "Span");
            r.cambiarValorVariable("pedif_limite_sup", Utilidades.round((float)v2.Dato, 0));
            r.cambiarValorVariable("pedif_limite_sup_u", v2.Unidad);

            Calibracion curva = CalibracionPresionDiferencial.Primera;
            r.cambiarValorVariable("actual0_pedif_1", String.Format("{0,5:0}", curva.valor(0)));
            r.cambiarValorVariable("actual0_pedif_1_ad", String.Format("{0,5:0}", curva.adc(0)));
            r.cambiarValorVariable("actual0_pedif_2", String.Format("{0,5:0}", curva.valor(1)));
            r.cambiarValorVariable("actual0_pedif_2_ad", String.Format("{0,5:0}", curva.adc(1)));
            r.cambiarValorVariable("actual0_pedif_3", String.Format("{0,5:0}", curva.valor(2)));
            r.cambiarValorVariable("actual0_pedif_3_ad", String.Format("{0,5:0}", curva.adc(2)));
            r.cambiarValorVariable("actual0_pedif_4", String.Format("{0,5:0}", curva.valor(3)));
            r.cambiarValorVariable("actual0_pedif_4_ad", String.Format("{0,5:0}", curva.adc(3)));
            r.cambiarValorVariable("actual0_pedif_5", String.Format("{0,5:0}", curva.valor(4)));
            r.cambiarValorVariable("actual0_pedif_5_ad", String.Format("{0,5:0}", curva.adc(4)));
            curva = CalibracionPresionDiferencial.Segunda;
            r.cambiarValorVariable("actual1_pedif_1", String.Format("{0,5:0}", curva.valor(0)));
            r.cambiarValorVariable("actual1_pedif_1_ad", String.Format("{0,5:0}", curva.adc(0)));
            r.cambiarValorVariable("actual1_pedif_2", String.Format("{0,5:0}", curva.valor(1)));
            r.cambiarValorVariable("actual1_pedif_2_ad", String.Format("{0,5:0}", curva.adc(1)));
            r.cambiarValorVariable("actual1_pedif_3", String.Format("{0,5:0}", curva.valor(2)));
            r.cambiarValorVariable("actual1_pedif_3_ad", String.Format("{0,5:0}", curva.adc(2)));
            r.cambiarValorVariable("actual1_pedif_4", String.Format("{0,5:0}", curva.valor(3)));
            r.cambiarValorVariable("actual1_pedif_4_ad", String.Format("{0,5:0}", curva.adc(3)));
            r.cambiarValorVariable("actual1_pedif_5", String.Format("{0,5:0}", curva.valor(4)));
            r.cambiarValorVariable("actual1_pedif_5_ad", String.Format("{0,5:0}", curva.adc(4)));
        }

        private void confeccionarListaAlarmas(Reporte r)
        {
            // The header row comes first: column names, each followed by ";", for example "Fecha y
            // Hora;Descripción;".
            string splitter = ";";
            string items = "";
            foreach (string col in auditAlarmas.Columnas)
                items += col + splitter;

            r.agregarValor("ALARMAS_ITEM", items);

            foreach (object[] item in auditAlarmas.Items)
            {
                items = "";
                // Entries whose timestamp failed validation hold null in column 0 and are left
                // out. The description is appended without a trailing separator, unlike the
                // header.
                if (item[0] != null)
                {
                    DateTime d = (DateTime)item[0];
                    // The date is written as the short date plus the long time of the current
                    // culture.
                    items = d.ToShortDateString() + " " + d.ToLongTimeString()
                        + splitter + item[1];
                    r.agregarValor("ALARMAS_ITEM", items);
                }
            }
        }

        private void confeccionarListaEventos(Reporte r)
        {
            string splitter = ";";
            string items = "";
            // The header row has the five event columns, each followed by ";".
            foreach (string col in auditEventos.Columnas)
                items += col + splitter;

            r.agregarValor("EVENTOS_ITEM", items);

            foreach (object[] item in auditEventos.Items)
            {
                items = "";
                // Rows with a null timestamp, meaning their date or time failed validation in
                // manejador0x29, are skipped.
                if (item[0] != null)
                {
                    DateTime d = (DateTime)item[0];
                    string time = d.ToShortDateString() + " " + d.ToLongTimeString();
                    items = items + time + splitter;
                    // item[2] and item[3] hold either the raw float or the text that manejador0x29
                    // substituted; ToString handles both.
                    items = items + item[1].ToString() + splitter;
                    items = items + item[2].ToString() + splitter;
                    items = items + item[3].ToString() + splitter;
                    items = items + item[4].ToString() + splitter;

                    r.agregarValor("EVENTOS_ITEM", items);
                }
            }

        }

        private void confeccionarHistoricosDiarios(Reporte r)
        {
            string splitter = ";";
            string items = "";
            // The header row lists the ten daily columns, each followed by ";".
            foreach (string col in this.HistoricoDiarios.Columnas)
                items += col + splitter;

            r.agregarValor("HISTORICOSDIARIOS_ITEMS", items);

            foreach (object[] item in HistoricoDiarios.Items)
            {
                items = "";
                // Column 1 holds the DateTime or null from tomarEntradaHistorico, so rows with a
                // bad timestamp are skipped.
                if (item[1] != null)
                {
                    // The ten fields are written in column order: register, date, then the eight
                    // values, each followed by ";".
                    items = items + item[0].ToString() + splitter;
                    items = items + item[1].ToString() + splitter;

                    items = items + item[2].ToString() + splitter;

                    items = items + item[3].ToString() + splitter;

                    items = items + item[4].ToString() + splitter;

                    items = items + item[5].ToString() + splitter;
                    items = items + item[6].ToString() + splitter;
                    items = items + item[7].ToString() + splitter;

                    items = items + item[8].ToString() + splitter;

                    items = items + item[9].ToString() + splitter;

                    r.agregarValor("HISTORICOSDIARIOS_ITEMS", items);
                }
            }
        }

        private void confeccionarHistoricosHorarios(Reporte r)
        {
            string splitter = ";";
            string items = "";
            foreach (string col in this.HistoricoHorarios.Columnas)
                items += col + splitter;

            r.agregarValor("HISTORICOSHORARIOS_ITEMS", items);

            foreach (object[] item in HistoricoHorarios.Items)
            {
                items = "";
                // Same skip rule and field order as the daily rows, applied to the hourly list.
                if (item[1] != null)
                {
                    items = items + item[0].ToString() + splitter;
                    items = items + item[1].ToString() + splitter;

                    items = items + item[2].ToString() + splitter;

                    items = items + item[3].ToString() + splitter;

                    items = items + item[4].ToString() + splitter;

                    items = items + item[5].ToString() + splitter;
                    items = items + item[6].ToString() + splitter;
                    items = items + item[7].ToString() + splitter;

                    items = items + item[8].ToString() + splitter;

                    items = items + item[9].ToString() + splitter;

                    r.agregarValor("HISTORICOSHORARIOS_ITEMS", items);
                }
            }
        }

        private void confeccionarHistoricosCromaDiarios(Reporte r)
        {
            string splitter = ";";
            string items = "";
            foreach (string col in HistDiaCroma.Columnas)
                items += col + splitter;

            r.agregarValor("HISTORICOSDIARIOSCROMA_ITEMS", items);

            foreach (object[] item in HistDiaCroma.Items)
            {
                items = "";
                // Chromatography rows use the same null-date skip as the plain history rows.
                if (item[1] != null)
                {
                    items = items + item[0].ToString() + splitter;
                    items = items + item[1].ToString() + splitter;

                    items = items + item[2].ToString() + splitter;

                    items = items + item[3].ToString() + splitter;

                    items = items + item[4].ToString() + splitter;

                    items = items + item[5].ToString() + splitter;
                    items = items + item[6].ToString() + splitter;
                    items = items + item[7].ToString() + splitter;

                    items = items + item[8].ToString() + splitter;

                    items = items + item[9].ToString() + splitter;
                    // Indices from 10 onward cover the remaining values: four more for the
                    // fourteen-item chromatography entries.
                    for (int i = 10; i < item.Length; i++)
                        items = items + item[i].ToString() + splitter;

                    r.agregarValor("HISTORICOSDIARIOSCROMA_ITEMS", items);
                }
            }
        }

        private void confeccionarHistoricosCromaHorarios(Reporte r)
        {
            string splitter = ";";
            string items = "";
            foreach (string col in HistHoraCroma.Columnas)
                items += col + splitter;

            r.agregarValor("HISTORICOSHORARIOSCROMA_ITEMS", items);

            foreach (object[] item in HistHoraCroma.Items)
            {
                items = "";
                if (item[1] != null)
                {
                    items = items + item[0].ToString() + splitter;
                    items = items + item[1].ToString() + splitter;

                    items = items + item[2].ToString() + splitter;

                    items = items + item[3].ToString() + splitter;

                    items = items + item[4].ToString() + splitter;

                    items = items + item[5].ToString() + splitter;
                    items = items + item[6].ToString() + splitter;
                    items = items + item[7].ToString() + splitter;

                    items = items + item[8].ToString() + splitter;

                    items = items + item[9].ToString() + splitter;
                    // Same tail loop as the daily chromatography rows, covering items 10 to 13.
                    for (int i = 10; i < item.Length; i++)
                        items = items + item[i].ToString() + splitter;

                    r.agregarValor("HISTORICOSHORARIOSCROMA_ITEMS", items);
                }
            }
        }

        private void confeccionarCromatografia(Reporte r)
        {
            // Writes all 21 components, each rounded to the four decimals set in
            // agregarCromatografia and followed by its "%" unit.
            VariableSimple v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Nitrógeno");
            r.cambiarValorVariable("nitrogeno", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("nitrogeno_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "CO2");
            r.cambiarValorVariable("co2", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("co2_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "H2S");
            r.cambiarValorVariable("h2s", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("h2s_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "H2O");
            r.cambiarValorVariable("h2o", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("h2o_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "He");
            r.cambiarValorVariable("he", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("he_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Metano");
            r.cambiarValorVariable("metano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("metano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Etano");
            r.cambiarValorVariable("etano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("etano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Propano");
            r.cambiarValorVariable("propano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("propano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "IsoButano");
            r.cambiarValorVariable("isobutano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("isobutano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "n-Butano");
            r.cambiarValorVariable("nbutano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("nbutano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "IsoPentano");
            r.cambiarValorVariable("isopentano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("isopentano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "n-Pentano");
            r.cambiarValorVariable("npentano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("npentano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Hexano");
            r.cambiarValorVariable("hexano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("hexano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Heptano");
            r.cambiarValorVariable("heptano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("heptano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Octano");
            r.cambiarValorVariable("octano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("octano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Nonano");
            r.cambiarValorVariable("nonano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("nonano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Decano");
            r.cambiarValorVariable("decano", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("decano_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "O2");
            r.cambiarValorVariable("o2", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("o2_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "CO");
            r.cambiarValorVariable("co", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("co_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "H2");
            r.cambiarValorVariable("h2", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("h2_u", v.Unidad);
            v = (VariableSimple)variable("Composición de gas", "Cromatografía", "Ar");
            r.cambiarValorVariable("ar", Utilidades.round((float)v.Dato, (int)v.Presicion));
            r.cambiarValorVariable("ar_u", v.Unidad);
        }

        /// <summary>
        /// Start and error notifications of the report cause no action here.
        /// </summary>
        private void reporteAuditComienzo(Reporte r)
        {
        }

        private void reporteAuditFin(Reporte r)
        {
            try
            {
                // Closing and clearing Salida ends the output. Any exception, including one from
                // Salida already being null, is caught and ignored.
                r.Salida.Close();
                r.Salida = null;
            }
            catch
            { }
        }

        /// <summary>
        /// Report error codes are received here and not acted on.
        /// </summary>
        private void reporteAuditError(ReporteCodigoError c, Reporte r)
        {
        }

        private void reporteConfigNuevaLinea(string linea, Reporte r)
        {
            // Each line produced by the template goes straight to Salida, so Salida must be
            // assigned before confeccionar runs.
            r.Salida.WriteLine(linea);
        }
        #endregion Reporte auditable

        #endregion Constructores y miembros públicos

        #region Constructores

        /// <summary>
        /// Enumerador de codigos de funciones.
        /// </summary>
        public enum CodigoFuncion : int
        {
            /// <summary>
            /// Each value is sent as one byte. The reply handler's name is the code in hex: for
            /// example 10 = 0x0A, 42 = 0x2A, 44 = 0x2C.
            /// </summary>
            Ninguna = 0,
            Login = 1,
            EscribirConfiguracion = 2,
            LeerConfiguracion = 3,
            LeerFechaHoraEquipo = 15,
            EscribirFechaHoraEquipo = 14,
            EscribirCromatografia = 4,
            LeerCromatografia = 5,
            LeerActualesInstantaneos = 6,
            LeerPunteroHistoricos = 9,
            LeerTemperatura = 7,
            LeerCalibracionTemperatura = 17,
            EscribirCalibTemperatura = 16,
            CongelarTemperatura = 20,
            DescongelarTemperatura = 21,
            LeerCeroSpanTemp = 33,
            EscribirCeroSpanTemp = 32,
            LeerPresion = 8,
            LeerCalibracionPresion = 19,
            EscribirCalibPresion = 18,
            CongelarPresion = 22,
            DescongelarPresion = 23,
            LeerCeroSpanPresion = 31,
            EscribirCeroSpanPresion = 30,
            LeerPresionDiferencial = 36,
            LeerCalibracionPresionDiferencial = 27,
            EscribirCalibPresionDiferencial = 26,
            CongelarPresionDiferencial = 24,
            DescongelarPresionDiferencial = 25,
            LeerCeroSpamPresionDiferencial = 29,
            EscribirCeroSpamPresionDiferencial = 28,
            EscribirConfigPuertoEsclavo = 12,
            LeerConfigPuertoEsclavo = 13,
            EscribirConfigPuertoMaster = 34,
            LeerConfigPuertoMaster = 35,
            DescargarAlarmas = 44,
            DescargarEventos = 41,
            DescargarHistHoraCroma = 40,
            DescargarHistDiaCroma = 39,
            DescargarRegHistDiario = 10,
            DescargarRegHistHorario = 11,
            DescargarCuatroRegHistDiario = 42,
            DescargarCuatroRegHistHorario = 43,
        }
        #endregion Constructores

        #region Metodos privados        

        protected override void agregarFunciones()
        {
            // The login function is registered first, through its own override.
            agregarFuncionDeLogin();

            // Each block pairs crearFuncion, agregarFuncion and agregarManejadorFuncion for one
            // code. Reads pass only a number. Writes pass 3 and the variables whose values are
            // sent, and syncFuncParams later syncs those same variables once the reply is
            // accepted.
            Funcion f = crearFuncion((byte)CodigoFuncion.LeerConfiguracion, 63);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerConfiguracion, manejador0x03);

            // The parameter order is the order in which values are sent. It mirrors the order in
            // which manejador0x03 decodes the read reply.
            f = crearFuncion((byte)CodigoFuncion.EscribirConfiguracion, 3, new Variable[] {
                    variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base"),
                    variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base"),
                    variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"),
                    variable("Cálculo y Sistema", "Placa orificio", "Diametro de placa"),
                    variable("Cálculo y Sistema", "Placa orificio", "Diametro de caño"),
                    variable("Cálculo y Sistema", "Contraseña", "Contraseña"),
                    variable("Cálculo y Sistema", "ID", "Identificación"),
                    variable("Cálculo y Sistema", "ID", "Numero de serie"),
                    variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware"),
                    variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica"),
                    variable("Cálculo y Sistema", "Presión y Temperatura", "Limete inferior de presión diferencial"),
                    variable("Cálculo y Sistema", "Presión y Temperatura", "Medidor de presión estática")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirConfiguracion, manejador0x02);

            f = crearFuncion((byte)CodigoFuncion.LeerFechaHoraEquipo, 10);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerFechaHoraEquipo, manejador0x0F);

            // The time comes before the date, matching manejador0x0F.
            f = crearFuncion((byte)CodigoFuncion.EscribirFechaHoraEquipo, 3, new Variable[] {
                    variable("Calendario", "Fecha y hora", "Hora correctora"),
                    variable("Calendario", "Fecha y hora", "Fecha correctora")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirFechaHoraEquipo, manejador0x0E);

            f = crearFuncion((byte)CodigoFuncion.LeerActualesInstantaneos, 50);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerActualesInstantaneos, manejador0x06);

            f = crearFuncion((byte)CodigoFuncion.LeerConfigPuertoEsclavo, 7);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerConfigPuertoEsclavo, manejador0x0D);

            // The five slave-port values, in the same order in which manejador0x0D reads them.
            f = crearFuncion((byte)CodigoFuncion.EscribirConfigPuertoEsclavo, 3, new Variable[] {
                    variable("Puertos", "Puerto Esclavo", "Dirección Modbus"),
                    variable("Puertos", "Puerto Esclavo", "Velocidad"),
                    variable("Puertos", "Puerto Esclavo", "Paridad"),
                    variable("Puertos", "Puerto Esclavo", "Bits de datos"),
                    variable("Puertos", "Puerto Esclavo", "Bit de stop")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirConfigPuertoEsclavo, manejador0x0C);

            f = crearFuncion((byte)CodigoFuncion.LeerConfigPuertoMaster, 26);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerConfigPuertoMaster, manejador0x23);

            // Fourteen master-port values, in the order in which manejador0x23 reads them.
            f = crearFuncion((byte)CodigoFuncion.EscribirConfigPuertoMaster, 3, new Variable[] {
                    variable("Puertos", "Puerto Maestro", "Dirección Modbus"),
                    variable("Puertos", "Puerto Maestro", "Velocidad"),
                    variable("Puertos", "Puerto Maestro", "Paridad"),
                    variable("Puertos", "Puerto Maestro", "Bits de datos"),
                    variable("Puertos", "Puerto Maestro", "Bit de stop"),
                    variable("Puertos", "Puerto Maestro", "Tiempo espera"),
                    variable("Puertos", "Puerto Maestro", "Tiempo entre encuesta"),
                    variable("Puertos", "Puerto Maestro", "Encuestas"),
                    variable("Puertos", "Puerto Maestro", "Inválidas por tiempo de espera"),
                    variable("Puertos", "Puerto Maestro", "Inválidas por LRC"),
                    variable("Puertos", "Puerto Maestro", "Eficiencia"),
                    variable("Puertos", "Puerto Maestro", "No normalizado"),
                    variable("Puertos", "Puerto Maestro", "Cromatografía en linea"),
                    variable("Puertos", "Puerto Maestro", "Linea")
                });
            agregarFuncion(f);
            // Shares manejador0x0C with the slave-port write, because both replies are plain
            // acknowledgements.
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirConfigPuertoMaster, manejador0x0C);

            f = crearFuncion((byte)CodigoFuncion.LeerPunteroHistoricos, 6);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerPunteroHistoricos, manejador0x09);

            // The chromatography downloads carry only their cursor variable. Their handlers decode
            // one record each.
            f = crearFuncion((byte)CodigoFuncion.DescargarHistDiaCroma, 58, new Variable[] {
                    variable("Históricos", "Internas", "Diarios_Croma_reg_ultimo")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescargarHistDiaCroma, manejador0x27);

            f = crearFuncion((byte)CodigoFuncion.DescargarHistHoraCroma, 58, new Variable[] {
                    variable("Históricos", "Internas", "Horarios_Croma_reg_ultimo")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescargarHistHoraCroma, manejador0x28);

            // The single-record and four-record daily codes carry the same cursor. Only the
            // handler differs in how many records it decodes.
            f = crearFuncion((byte)CodigoFuncion.DescargarRegHistDiario, 42, new Variable[] {
                    variable("Históricos", "Internas", "Diarios_registro_ultimo")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescargarRegHistDiario, manejador0x0A);

            f = crearFuncion((byte)CodigoFuncion.DescargarCuatroRegHistDiario, 162, new Variable[] {
                    variable("Históricos", "Internas", "Diarios_registro_ultimo")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescargarCuatroRegHistDiario, manejador0x2A);

            // Same pairing for the hourly history: 0x0B decodes one record and 0x2B decodes four,
            // both driven by Horarios_registro_ultimo.
            f = crearFuncion((byte)CodigoFuncion.DescargarRegHistHorario, 42, new Variable[] {
                    variable("Históricos", "Internas", "Horarios_registro_ultimo")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescargarRegHistHorario, manejador0x0B);

            f = crearFuncion((byte)CodigoFuncion.DescargarCuatroRegHistHorario, 162, new Variable[] {
                    variable("Históricos", "Internas", "Horarios_registro_ultimo")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescargarCuatroRegHistHorario, manejador0x2B);

            // The 21 composition variables, in the order in which manejador0x05 decodes them.
            f = crearFuncion((byte)CodigoFuncion.EscribirCromatografia, 3, new Variable[] {
                    variable("Composición de gas", "Cromatografía", "Nitrógeno"),
                    variable("Composición de gas", "Cromatografía", "CO2"),
                    variable("Composición de gas", "Cromatografía", "H2S"),
                    variable("Composición de gas", "Cromatografía", "H2O"),
                    variable("Composición de gas", "Cromatografía", "He"),
                    variable("Composición de gas", "Cromatografía", "Metano"),
                    variable("Composición de gas", "Cromatografía", "Etano"),
                    variable("Composición de gas", "Cromatografía", "Propano"),
                    variable("Composición de gas", "Cromatografía", "IsoButano"),
                    variable("Composición de gas", "Cromatografía", "n-Butano"),
                    variable("Composición de gas", "Cromatografía", "IsoPentano"),
                    variable("Composición de gas", "Cromatografía", "n-Pentano"),
                    variable("Composición de gas", "Cromatografía", "Hexano"),
                    variable("Composición de gas", "Cromatografía", "Heptano"),
                    variable("Composición de gas", "Cromatografía", "Octano"),
                    variable("Composición de gas", "Cromatografía", "Nonano"),
                    variable("Composición de gas", "Cromatografía", "Decano"),
                    variable("Composición de gas", "Cromatografía", "O2"),
                    variable("Composición de gas", "Cromatografía", "CO"),
                    variable("Composición de gas", "Cromatografía", "H2"),
                    variable("Composición de gas", "Cromatografía", "Ar")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirCromatografia, manejador0x04);

            f = crearFuncion((byte)CodigoFuncion.LeerCromatografia, 91);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerCromatografia, manejador0x05);

            // The page pointer is the only parameter of both the alarm and the event downloads.
            f = crearFuncion((byte)CodigoFuncion.DescargarAlarmas, 218, new Variable[] {
                    variable("Eventos y alarmas", "Internas", "Alaram_puntero")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescargarAlarmas, manejador0x2C);

            f = crearFuncion((byte)CodigoFuncion.DescargarEventos, 218, new Variable[] {
                    variable("Eventos y alarmas", "Internas", "Evento_puntero")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescargarEventos, manejador0x29);

            f = crearFuncion((byte)CodigoFuncion.LeerTemperatura, 9);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerTemperatura, manejador0x07);

            f = crearFuncion((byte)CodigoFuncion.LeerCeroSpanTemp, 10);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerCeroSpanTemp, manejador0x21);

            f = crearFuncion((byte)CodigoFuncion.EscribirCeroSpanTemp, 3, new Variable[] {
                    variable("Calibración Temperatura", "Cero y span", "Cero"),
                    variable("Calibración Temperatura", "Cero y span", "Span")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirCeroSpanTemp, manejador0x20);

            f = crearFuncion((byte)CodigoFuncion.LeerCalibracionTemperatura, 62);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerCalibracionTemperatura, manejador0x11);

            f = crearFuncion((byte)CodigoFuncion.EscribirCalibTemperatura, 3, new Variable[] {
                    variable("Calibración Temperatura", "Curva calibración", "Temperatura")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirCalibTemperatura, manejador0x10);

            // The freeze value and its A/D companion, filled by congelarTemperatura just before
            // execution.
            f = crearFuncion((byte)CodigoFuncion.CongelarTemperatura, 3, new Variable[] {
                    variable("Cálculo y Sistema", "Internas", "Temp"),
                    variable("Cálculo y Sistema", "Internas", "T_AD")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.CongelarTemperatura, manejador0x14);

            // Unfreeze functions take no parameters, so their handlers only flip the local flag.
            f = crearFuncion((byte)CodigoFuncion.DescongelarTemperatura, 3);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescongelarTemperatura, manejador0x15);

            f = crearFuncion((byte)CodigoFuncion.LeerPresion, 9);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerPresion, manejador0x08);

            f = crearFuncion((byte)CodigoFuncion.LeerCeroSpanPresion, 10);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerCeroSpanPresion, manejador0x1F);

            f = crearFuncion((byte)CodigoFuncion.EscribirCeroSpanPresion, 3, new Variable[] {
                    variable("Calibración Presión", "Cero y span", "Cero"),
                    variable("Calibración Presión", "Cero y span", "Span")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirCeroSpanPresion, manejador0x1E);

            f = crearFuncion((byte)CodigoFuncion.LeerCalibracionPresion, 63);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerCalibracionPresion, manejador0x13);

            f = crearFuncion((byte)CodigoFuncion.EscribirCalibPresion, 3, new Variable[] {
                    variable("Calibración Presión", "Curva calibración", "Presión")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirCalibPresion, manejador0x12);

            // Freeze parameters for pressure, filled by congelarPresion.
            f = crearFuncion((byte)CodigoFuncion.CongelarPresion, 3, new Variable[] {
                    variable("Cálculo y Sistema", "Internas", "Presión"),
                    variable("Cálculo y Sistema", "Internas", "P_AD")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.CongelarPresion, manejador0x16);

            f = crearFuncion((byte)CodigoFuncion.DescongelarPresion, 3);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescongelarPresion, manejador0x17);

            f = crearFuncion((byte)CodigoFuncion.LeerPresionDiferencial, 9);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerPresionDiferencial, manejador0x24);

            f = crearFuncion((byte)CodigoFuncion.LeerCeroSpamPresionDiferencial, 10);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerCeroSpamPresionDiferencial, manejador0x1D);

            f = crearFuncion((byte)CodigoFuncion.EscribirCeroSpamPresionDiferencial, 3, new Variable[] {
                    variable("Calibración Presión Diferencial", "Cero y span", "Cero"),
                    variable("Calibración Presión Diferencial", "Cero y span", "Span")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirCeroSpamPresionDiferencial, manejador0x1C);

            f = crearFuncion((byte)CodigoFuncion.LeerCalibracionPresionDiferencial, 62);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.LeerCalibracionPresionDiferencial, manejador0x1B);

            f = crearFuncion((byte)CodigoFuncion.EscribirCalibPresionDiferencial, 3, new Variable[] {
                    variable("Calibración Presión Diferencial", "Curva calibración", "Presión Diferencial")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.EscribirCalibPresionDiferencial, manejador0x1A);

            // Freeze parameters for differential pressure, filled by congelarPresionDiferencial.
            f = crearFuncion((byte)CodigoFuncion.CongelarPresionDiferencial, 3, new Variable[] {
                    variable("Cálculo y Sistema", "Internas", "PresiónDiff"),
                    variable("Cálculo y Sistema", "Internas", "PDIFF_AD")
                });
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.CongelarPresionDiferencial, manejador0x18);

            f = crearFuncion((byte)CodigoFuncion.DescongelarPresionDiferencial, 3);
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.DescongelarPresionDiferencial, manejador0x19);
        }

        public override void agregarFuncionDeLogin()
        {
            // The password variable is the single parameter. Its reply goes to manejador0x01,
            // which always returns true.
            Funcion f = crearFuncion((byte)CodigoFuncion.Login, 3,
                            variable("Cálculo y Sistema", "Contraseña", "Contraseña")
                        );
            agregarFuncion(f);
            agregarManejadorFuncion((byte)CodigoFuncion.Login, manejador0x01);
        }

        protected override void asignarDescargaEnviarAGrupos()
        {
            // Several groups share LeerConfiguracion and EscribirConfiguracion because one reply
            // fills all of Cálculo y Sistema. Reading or writing any of these groups moves the
            // whole block.
            Grupo s = grupo("Cálculo y Sistema", "Presión y Temperatura");
            s.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            s.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;
            Grupo e = grupo("Cálculo y Sistema", "Hora de Contrato");
            e.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            e.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;
            Grupo pl = grupo("Cálculo y Sistema", "Placa orificio");
            pl.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            pl.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;
            Grupo fh = grupo("Calendario", "Fecha y hora");
            fh.FuncionLectura = (byte)CodigoFuncion.LeerFechaHoraEquipo;
            fh.FuncionEscritura = (byte)CodigoFuncion.EscribirFechaHoraEquipo;
            Grupo pwd = grupo("Cálculo y Sistema", "Contraseña");
            pwd.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            pwd.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;
            Grupo id = grupo("Cálculo y Sistema", "ID");
            id.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            id.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;

            // Firmware gets only a read code, so it is never written on its own.
            grupo("Cálculo y Sistema", "Versión Firmware").FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;

            Grupo instantaneos = grupo("Actuales", "Instantáneos");
            // The three Actuales groups are filled by the same reply and have no write code.
            instantaneos.FuncionLectura = (byte)CodigoFuncion.LeerActualesInstantaneos;
            Grupo h = grupo("Actuales", "Acumulado Horario");
            h.FuncionLectura = (byte)CodigoFuncion.LeerActualesInstantaneos;
            Grupo d = grupo("Actuales", "Acumulado Diario");
            d.FuncionLectura = (byte)CodigoFuncion.LeerActualesInstantaneos;

            Grupo trat = grupo("Calibración Temperatura", "Curva calibración");
            trat.FuncionLectura = (byte)CodigoFuncion.LeerCalibracionTemperatura;
            trat.FuncionEscritura = (byte)CodigoFuncion.EscribirCalibTemperatura;
            Grupo zspant = grupo("Calibración Temperatura", "Cero y span");
            zspant.FuncionLectura = (byte)CodigoFuncion.LeerCeroSpanTemp;
            zspant.FuncionEscritura = (byte)CodigoFuncion.EscribirCeroSpanTemp;
            Grupo cpres = grupo("Calibración Presión", "Curva calibración");
            cpres.FuncionLectura = (byte)CodigoFuncion.LeerCalibracionPresion;
            cpres.FuncionEscritura = (byte)CodigoFuncion.EscribirCalibPresion;
            Grupo zspansp = grupo("Calibración Presión", "Cero y span");
            zspansp.FuncionLectura = (byte)CodigoFuncion.LeerCeroSpanPresion;
            zspansp.FuncionEscritura = (byte)CodigoFuncion.EscribirCeroSpanPresion;

            Grupo tratpredif = grupo("Calibración Presión Diferencial", "Curva calibración");
            tratpredif.FuncionLectura = (byte)CodigoFuncion.LeerCalibracionPresionDiferencial;
            tratpredif.FuncionEscritura = (byte)CodigoFuncion.EscribirCalibPresionDiferencial;
            Grupo zspanpredif = grupo("Calibración Presión Diferencial", "Cero y span");
            zspanpredif.FuncionLectura = (byte)CodigoFuncion.LeerCeroSpamPresionDiferencial;
            zspanpredif.FuncionEscritura = (byte)CodigoFuncion.EscribirCeroSpamPresionDiferencial;

            Grupo psle = grupo("Puertos", "Puerto Esclavo");
            psle.FuncionLectura = (byte)CodigoFuncion.LeerConfigPuertoEsclavo;
            psle.FuncionEscritura = (byte)CodigoFuncion.EscribirConfigPuertoEsclavo;
            Grupo psla = grupo("Puertos", "Puerto Maestro");
            psla.FuncionLectura = (byte)CodigoFuncion.LeerConfigPuertoMaster;
            psla.FuncionEscritura = (byte)CodigoFuncion.EscribirConfigPuertoMaster;

            // The history pointers group is read-only.
            grupo("Históricos", "Punteros").FuncionLectura = (byte)CodigoFuncion.LeerPunteroHistoricos;

            Grupo cromatografia = grupo("Composición de gas", "Cromatografía");
            cromatografia.FuncionLectura = (byte)CodigoFuncion.LeerCromatografia;
            cromatografia.FuncionEscritura = (byte)CodigoFuncion.EscribirCromatografia;
        }

        /// <summary>
        /// Agregar variables al dispositivo.
        /// </summary>
        protected override void agregarVariables()
        {
            // Each call registers a facility with its groups and variables. agregarAlarmasEventos
            // must run before anything uses auditAlarmas or auditEventos.
            agregarCalculoSistema();
            agregarFechaHora();
            agregarActuales();
            agregarCalibracion();
            agregarPuertos();
            agregarHistoricos();
            agregarAlarmasEventos();

            agregarCromatografia();
        }

        private void agregarAlarmasEventos()
        {
            string[] columnsEventos = new string[] { "Fecha y Hora", "Tipo de Evento", "Valor anterior", "Valor Posterior", "Descripción Evento" };
            // The five event columns are the five slots that manejador0x29 fills, in the same
            // order.
            this.agregarVariableLista("Eventos y alarmas\\Eventos\\Eventos", false, 12, 20, columnsEventos);

            string[] columnsAlarmas = new string[] { "Fecha y Hora", "Descripción" };
            // Two columns: a timestamp and the text that manejador0x2C maps from the alarm code.
            this.agregarVariableLista("Eventos y alarmas\\Alarmas\\Alarmas", false, 12, 20, columnsAlarmas);
            this.facilidad("Eventos y alarmas");

            // Page pointers written by leerAlarmas and leerEventos and carried by the download
            // functions.
            this.agregarVariableInterna("Eventos y alarmas\\Internas\\Alaram_puntero");
            this.agregarVariableInterna("Eventos y alarmas\\Internas\\Evento_puntero");

            Grupo g = this.grupo("Eventos y alarmas", "Internas");
            // The audit lists are built on the Internas group with the same column sets, so report
            // rows keep the display column names.
            auditAlarmas = new VariableLista("auditAlarmas", 1, 1, g, columnsAlarmas);
            auditEventos = new VariableLista("auditEventos", 1, 1, g, columnsEventos);
        }

        private void agregarCromatografia()
        {

            // Each component is editable, in percent, with four decimals. The names are lookup
            // keys used by manejador0x05, EscribirCromatografia and confeccionarCromatografia, so
            // renaming one means changing all of them.
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Nitrógeno", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\CO2", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\H2S", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\H2O", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\He", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Metano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Etano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Propano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\IsoButano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\n-Butano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\IsoPentano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\n-Pentano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Hexano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Heptano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Octano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Nonano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Decano", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\O2", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\CO", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\H2", true, "%", null, "").Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Ar", true, "%", null, "").Presicion = 4;

        }

        private void agregarHistoricos()
        {
            // Read-only pointers filled by manejador0x09.
            this.agregarVarSimple("Históricos\\Punteros\\Puntero Diario", false, "", null, "");
            this.agregarVarSimple("Históricos\\Punteros\\Puntero Horario", false, "", null, "");

            // Ten columns, exactly the number of items tomarEntradaHistorico returns. The plain
            // history handlers add an entry only when the two counts are equal.
            string[] namesH = new string[] { "Registro", "Fecha y Hora", "Minutos de Flujo", "Presión diferencial promedio",
                "Presión Promedio", "Temperatura Promedio", "Volumen Corregido", "Volumen corregido a 9300 Kcal/m3",
                "Poder Calorífico Promedio", "SPGR Promedio"
            };
            this.agregarVariableHistorico("Históricos\\Diarios\\Diarios", CantidadRegHistDiarios, namesH);
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_ultimo");

            // Only the fourth column name differs for the hourly list.
            namesH[3] = "Pulsos/h";
            this.agregarVariableHistorico("Históricos\\Horarios\\Horarios", CantidadRegHistHorarios, namesH);
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_ultimo");


            // Fourteen columns, matching the fourteen items tomarEntradaHistoricoCroma returns.
            string[] namesCroma = new string[]{"Registro", "Fecha y Hora", "N2", "CH4", "CO2", 
                "C2H6", "C3H8", "iC4H10", "nC4H10", "iC5H12", "nC5H12", "C6", "C7", "Fpv"
            };
            this.agregarVariableHistorico("Históricos\\Diarios Cromatografía\\Diarios", CantidadRegHistDiarios, namesCroma);
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_Croma_reg_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_Croma_reg_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_Croma_reg_ultimo");

            // Created with the daily record count, like the daily chromatography list.
            this.agregarVariableHistorico("Históricos\\Horarios Cromatografía\\Horarios", CantidadRegHistDiarios, namesCroma);
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_Croma_reg_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_Croma_reg_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_Croma_reg_ultimo");
        }

        private void agregarPuertos()
        {

            this.agregarVarSimple("Puertos\\Puerto Maestro\\Dirección Modbus", true, "");
            // Codes 0 to 11 map to baud rates from 300 to 115200. The device exchanges the code
            // byte, which manejador0x23 stores as is.
            VariableSimple v1 = this.agregarVarSimple("Puertos\\Puerto Maestro\\Velocidad", true, "bps");
            v1.agregarValorPosible((byte)0, "300");
            v1.agregarValorPosible((byte)1, "600");
            v1.agregarValorPosible((byte)2, "1200");
            v1.agregarValorPosible((byte)3, "2400");
            v1.agregarValorPosible((byte)4, "4800");
            v1.agregarValorPosible((byte)5, "9600");
            v1.agregarValorPosible((byte)6, "14400");
            v1.agregarValorPosible((byte)7, "19200");
            v1.agregarValorPosible((byte)8, "28800");
            v1.agregarValorPosible((byte)9, "38400");
            v1.agregarValorPosible((byte)10, "57600");
            v1.agregarValorPosible((byte)11, "115200");
            VariableSimple v2 = this.agregarVarSimple("Puertos\\Puerto Maestro\\Paridad", true, "");
            v2.agregarValorPosible((byte)0, "Ninguna");
            v2.agregarValorPosible((byte)1, "Impar");
            v2.agregarValorPosible((byte)2, "Par");
            VariableSimple v3 = this.agregarVarSimple("Puertos\\Puerto Maestro\\Bits de datos", true, "");
            v3.agregarValorPosible((byte)0, "7");
            v3.agregarValorPosible((byte)1, "8");
            VariableSimple v4 = this.agregarVarSimple("Puertos\\Puerto Maestro\\Bit de stop", true, "");
            v4.agregarValorPosible((byte)0, "1");
            v4.agregarValorPosible((byte)1, "2");
            this.agregarVarSimple("Puertos\\Puerto Maestro\\Tiempo espera", true, "x100ms");
            this.agregarVarSimple("Puertos\\Puerto Maestro\\Tiempo entre encuesta", true, "seg");
            this.agregarVarSimple("Puertos\\Puerto Maestro\\Encuestas", false, "");
            this.agregarVarSimple("Puertos\\Puerto Maestro\\Inválidas por tiempo de espera", false, "");
            this.agregarVarSimple("Puertos\\Puerto Maestro\\Inválidas por LRC", false, "");
            this.agregarVarSimple("Puertos\\Puerto Maestro\\Eficiencia", false, "").Presicion = 2;
            this.agregarVarSimple("Puertos\\Puerto Maestro\\No normalizado", false, "").Presicion = 2;
            // 0 maps to "Fija" and 255 to "En linea", the same pairing used when events report
            // this setting.
            VariableSimple v10 = this.agregarVarSimple("Puertos\\Puerto Maestro\\Cromatografía en linea", true, "");
            v10.agregarValorPosible((byte)0, "Fija");
            v10.agregarValorPosible((byte)255, "En linea");
            VariableSimple v11 = this.agregarVarSimple("Puertos\\Puerto Maestro\\Linea", true, "");
            v11.agregarValorPosible((byte)1, "1");
            v11.agregarValorPosible((byte)2, "2");
            v11.agregarValorPosible((byte)3, "3");
            v11.agregarValorPosible((byte)4, "4");
            v11.agregarValorPosible((byte)5, "5");
            v11.agregarValorPosible((byte)6, "6");

            this.agregarVarSimple("Puertos\\Puerto Esclavo\\Dirección Modbus", true, "");
            // The slave port uses the same baud-rate code table as the master port.
            VariableSimple v5 = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Velocidad", true, "bps");
            v5.agregarValorPosible((byte)0, "300");
            v5.agregarValorPosible((byte)1, "600");
            v5.agregarValorPosible((byte)2, "1200");
            v5.agregarValorPosible((byte)3, "2400");
            v5.agregarValorPosible((byte)4, "4800");
            v5.agregarValorPosible((byte)5, "9600");
            v5.agregarValorPosible((byte)6, "14400");
            v5.agregarValorPosible((byte)7, "19200");
            v5.agregarValorPosible((byte)8, "28800");
            v5.agregarValorPosible((byte)9, "38400");
            v5.agregarValorPosible((byte)10, "57600");
            v5.agregarValorPosible((byte)11, "115200");
            VariableSimple v6 = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Paridad", true, "");
            v6.agregarValorPosible((byte)0, "Ninguna");
            v6.agregarValorPosible((byte)1, "Impar");
            v6.agregarValorPosible((byte)2, "Par");
            VariableSimple v7 = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Bits de datos", true, "");
            v7.agregarValorPosible((byte)0, "7");
            v7.agregarValorPosible((byte)1, "8");
            VariableSimple v8 = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Bit de stop", true, "");
            v8.agregarValorPosible((byte)0, "1");
            v8.agregarValorPosible((byte)1, "2");
        }

        private void agregarCalibracion()
        {
            // Each sensor gets editable zero and span values plus a CalibracionHistorica on its
            // "Curva calibración" group. The name given to the curve is the one the variable
            // lookups use, such as "Presión".
            this.agregarVarSimple("Calibración Presión\\Cero y span\\Cero", true, "bar");
            this.agregarVarSimple("Calibración Presión\\Cero y span\\Span", true, "bar");
            Facilidad fp = this.facilidad("Calibración Presión");
            Grupo gp = obtenerGrupo("Curva calibración", fp);
            CalibracionHistorica cp = new CalibracionHistorica("Presión", "bar", gp);
            cp.Editable = true;

            this.agregarVarSimple("Calibración Presión Diferencial\\Cero y span\\Cero", true, "mmH2O");
            this.agregarVarSimple("Calibración Presión Diferencial\\Cero y span\\Span", true, "mmH2O");
            Facilidad fpd = this.facilidad("Calibración Presión Diferencial");
            Grupo gpd = obtenerGrupo("Curva calibración", fpd);
            CalibracionHistorica cpd = new CalibracionHistorica("Presión Diferencial", "mmH2O", gpd);
            cpd.Editable = true;

            this.agregarVarSimple("Calibración Temperatura\\Cero y span\\Cero", true, "ºC");
            this.agregarVarSimple("Calibración Temperatura\\Cero y span\\Span", true, "ºC");
            Facilidad ft = this.facilidad("Calibración Temperatura");
            Grupo gt = obtenerGrupo("Curva calibración", ft);
            CalibracionHistorica ct = new CalibracionHistorica("Temperatura", "ºC", gt);
            ct.Editable = true;
        }

        private void agregarFechaHora()
        {
            // Both parts are editable floats in the device's encoding. escribirFechaHora sends
            // them together.
            this.agregarVarSimple("Calendario\\Fecha y hora\\Fecha correctora", true);
            this.agregarVarSimple("Calendario\\Fecha y hora\\Hora correctora", true);
        }

        private void agregarActuales()
        {
            // The units and precisions set here are what the report prints next to the rounded
            // values.
            this.agregarVarSimple("Actuales\\Instantáneos\\Presión", false, "bar").Presicion = 2;
            this.agregarVarSimple("Actuales\\Instantáneos\\Presión diferencial", false, "mmH2O").Presicion = 2;
            this.agregarVarSimple("Actuales\\Instantáneos\\Temperatura", false, "ºC").Presicion = 2;
            this.agregarVarSimple("Actuales\\Instantáneos\\Caudal corregido", false, "m3/d").Presicion = 1;
            this.agregarVarSimple("Actuales\\Instantáneos\\Caudal corregido a 9300 Kcal/m3", false, "m3/d").Presicion = 1;
            this.agregarVarSimple("Actuales\\Instantáneos\\Fpv", false, "").Presicion = 6;
            this.agregarVarSimple("Actuales\\Instantáneos\\HeatVal", false, "MJ/m³").Presicion = 1;
            this.agregarVarSimple("Actuales\\Instantáneos\\SpGr", false, "").Presicion = 4;

            this.agregarVarSimple("Actuales\\Acumulado Horario\\Vol. corregido acumulado", false).Presicion = 1;
            this.agregarVarSimple("Actuales\\Acumulado Horario\\Vol. corregido a 9300 Kcal/m3", false).Presicion = 1;

            this.agregarVarSimple("Actuales\\Acumulado Diario\\Vol. corregido acumulado", false).Presicion = 1;
            this.agregarVarSimple("Actuales\\Acumulado Diario\\Vol. corregido a 9300 Kcal/m3", false).Presicion = 1;

            // Internal variables for the single-sensor reads, paired as value and A/D for each
            // sensor.
            agregarVariableInterna("Actuales\\Instant\\Temp_Inst_Valor");
            agregarVariableInterna("Actuales\\Instant\\Temp_Inst_AD");

            agregarVariableInterna("Actuales\\Instant\\Pres_Inst_Valor");
            agregarVariableInterna("Actuales\\Instant\\Pres_Inst_AD");

            agregarVariableInterna("Actuales\\Instant\\PresDiff_Inst_Valor");
            agregarVariableInterna("Actuales\\Instant\\PresDiff_Inst_AD");
        }

        private void agregarCalculoSistema()
        {
            // A byte setting where 0 means absolute and 255 means relative.
            VariableSimple v1 = this.agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Medidor de presión estática", true);
            v1.agregarValorPosible((byte)0, "Absoluta");
            v1.agregarValorPosible((byte)255, "Relativa");
            this.agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Presión Atmosférica", true, "bar").Presicion = 6;
            this.agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Presión Base", true, "bar").Presicion = 6;
            this.agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Limete inferior de presión diferencial", true, "mmH2O").Presicion = 1;
            this.agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Temperatura Base", true, "ºC").Presicion = 2;

            this.agregarVarSimple("Cálculo y Sistema\\Hora de Contrato\\Hora de Contrato", true, "horas");

            this.agregarVarSimple("Cálculo y Sistema\\Placa orificio\\Diametro de placa", true, "mm").Presicion = 2;
            this.agregarVarSimple("Cálculo y Sistema\\Placa orificio\\Diametro de caño", true, "mm").Presicion = 2;

            // Editable, and sent both by login and by EscribirConfiguracion.
            this.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Contraseña", true);

            this.agregarVarSimple("Cálculo y Sistema\\ID\\Identificación", true);

            this.agregarVarSimple("Cálculo y Sistema\\ID\\Numero de serie", false);

            this.agregarVarSimple("Cálculo y Sistema\\Versión Firmware\\Versión Firmware", false);

            // Internal freeze parameters, each paired with its A/D companion.
            agregarVariableInterna("Cálculo y Sistema\\Internas\\Presión");
            agregarVariableInterna("Cálculo y Sistema\\Internas\\P_AD");

            agregarVariableInterna("Cálculo y Sistema\\Internas\\PresiónDiff");
            agregarVariableInterna("Cálculo y Sistema\\Internas\\PDIFF_AD");

            agregarVariableInterna("Cálculo y Sistema\\Internas\\Temp");
            agregarVariableInterna("Cálculo y Sistema\\Internas\\T_AD");
        }

        private void InicioDescarga()
        {
            // Forwards the sequence start to OnInicioDescarga, if anyone has subscribed.
            if (OnInicioDescarga != null)
            {
                OnInicioDescarga();
            }
        }

        private void FinDescarga()
        {
            // The reference is cleared before notifying, so an OnFinDescargaHistorico handler sees
            // estoyDescargandoHistoricos as false and can start another download.
            secDescargar = null;

            if (OnFinDescargaHistorico != null)
            {
                OnFinDescargaHistorico();
            }
        }

        private void DescargaCancelada()
        {
            // Same ordering as FinDescarga, for a cancelled sequence.
            secDescargar = null;
            if (OnCancelarDescargaHistorico != null)
            {
                OnCancelarDescargaHistorico();
            }
        }

        /// <summary>
        /// Toma una entrada de historico cromatografia segun las convenciones: N2,C1,CO2,C2,C3,Ic4,nC4,Ic5,nC5,C6-FPV.
        /// </summary>
        /// <param name="registro"></param>
        /// <param name="respuesta"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private List<object> tomarEntradaHistoricoCroma(int registro, byte[] respuesta, ref int offset)
        {
            // Reads 56 bytes from offset: two timestamp floats and twelve component floats,
            // advancing offset by 4 each time. Register 7 is stored as "0007".
            List<object> ret = new List<object>();
            ret.Add(registro.ToString("0000"));

            // Tomar la fecha y la hora.
            float fecha = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            // The time float is multiplied by 100 before both the check and the conversion use it.
            float hora = BitConverter.ToSingle(respuesta, offset) * 100;
            offset += 4;
            if (!Utilidades.esValidaFecha(fecha) ||
                !Utilidades.esValidaTiempo(hora))
            {
                // An invalid timestamp gives null in column 1, which the report writers use to
                // skip the row.
                ret.Add(null);
            }
            else
            {
                ret.Add(Utilidades.convertirFechaHora2DateTime(fecha, hora));
            }


            // Tomar los componentes.
            float val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            // Components are kept as strings with four decimals, so 1.5 becomes "1.5000".
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.0000"));

            return ret;
        }

        /// <summary>
        /// Toma una entrada de historico convencional según estas convenciones exactas: Registro, Fecha Hora, Pulsos,
        /// Presion diferencial, presion, temperatura,
        /// volumen corregido a ... estandar, volumen corregido a 9300 Kcal/m3, poder calorífico, SPGR.
        /// </summary>
        /// <param name="registro"></param>
        /// <param name="respuesta"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private List<object> tomarEntradaHistorico(int registro, byte[] respuesta, ref int offset)
        {
            // Reads 40 bytes from offset: two timestamp floats and eight value floats, giving ten
            // items in column order.
            List<object> ret = new List<object>();
            ret.Add(registro.ToString("0000"));

            // Tomar la fecha y la hora.
            float fecha = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            // Scaled by 100 as in the chromatography entry before validation.
            float hora = BitConverter.ToSingle(respuesta, offset) * 100;
            offset += 4;
            if (!Utilidades.esValidaFecha(fecha) ||
                !Utilidades.esValidaTiempo(hora))
            {
                ret.Add(null);
            }
            else
            {
                ret.Add(Utilidades.convertirFechaHora2DateTime(fecha, hora));
            }


            // Tomar los componentes.
            float val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            // Values are stored as two-decimal strings, so 12.5 becomes "12.50". The sixth value
            // is the exception.
            ret.Add(val.ToString("0.00"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.00"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.00"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.00"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.00"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            // This value is kept as the float itself, so the report prints it with default float
            // formatting.
            ret.Add(val);
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.00"));
            val = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(val.ToString("0.00"));

            return ret;
        }

        private bool manejador0x01(byte f, byte[] respuesta, Correctora c)
        {
            // Las funciones devuelven correcto o no, dependiendo de eso se reintenta
            // o se espera la siguiente variable.
            if (respuesta[1] == 6)
            {
                // A reply without 6 in the second byte leaves logged as it was. The handler
                // returns true whatever the reply holds.
                logged = true;
            }

            // Se ejecuta acá y no en el fin de la secuencia, porque si se ejecutara allí sería por veces
            // que varía el tiempo de respuesta. Siempre es muy preferible correr el evento cuando esta libre
            // la correctora, porque el siguiente comando se corre después del evento.
            if (logged &&
                OnPrimerLogin != null && primerLogin)
            {
                // The flag is cleared before the event is raised, so the event fires once per
                // connection until desconectar sets the flag again. With no subscribers the flag
                // stays true, and the event fires at the first login after someone subscribes.
                primerLogin = false;
                OnPrimerLogin(this);
            }
            
            return true;
        }

        private bool manejador0x02(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            // All write acknowledgements share this pattern. Any second byte other than 6 returns
            // false, marking the request as failed. On 6, every parameter sent is synced.
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x03(byte f, byte[] respuesta, Correctora c)
        {
            // Decodes from byte 1 in the same order as the write parameters: five floats, 8
            // password bytes, 16 ID bytes, a UInt32 serial, three floats and one byte, 61 bytes in
            // all.
            int index = 1;

            VariableSimple vb = (VariableSimple)variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = variableSimple("Cálculo y Sistema", "Placa orificio", "Diametro de placa");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = variableSimple("Cálculo y Sistema", "Placa orificio", "Diametro de caño");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Cálculo y Sistema", "Contraseña", "Contraseña");
            // Exactly 8 ASCII bytes are read, and any null padding stays in the string.
            vb.Dato = Encoding.ASCII.GetString(respuesta, index, 8);
            vb.sincronizar();
            index += 8;

            vb = (VariableSimple)variable("Cálculo y Sistema", "ID", "Identificación");
            // Only 15 of the 16 ID bytes are read, and a space takes the place of the sixteenth.
            // Null bytes then become spaces, so "ABC" with twelve null bytes of padding reads as
            // "ABC" followed by thirteen spaces.
            vb.Dato = Encoding.ASCII.GetString(respuesta, index, 15) + " ";
            vb.Dato = vb.Dato.ToString().Replace('\0', ' ');
            vb.sincronizar();
            // Advances past all 16 ID bytes, even though only 15 were read.
            index += 16;

            vb = variableSimple("Cálculo y Sistema", "ID", "Numero de serie");
            // The serial number is the only unsigned integer in the block.
            vb.Dato = BitConverter.ToUInt32(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = variableSimple("Cálculo y Sistema", "Versión Firmware", "Versión Firmware");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = variableSimple("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = variableSimple("Cálculo y Sistema", "Presión y Temperatura", "Limete inferior de presión diferencial");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = variableSimple("Cálculo y Sistema", "Presión y Temperatura", "Medidor de presión estática");
            // A single byte whose possible values are 0 and 255.
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;

            return true;
        }

        private bool manejador0x04(byte f, byte[] respuesta, Correctora c)
        {
            // Acknowledgement of EscribirCromatografia. On 6 the 21 composition variables are
            // synced.
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x05(byte f, byte[] respuesta, Correctora c)
        {
            // Reads 21 consecutive floats from byte 1, 84 bytes in all, in the order of the write
            // parameter list.
            int index = 1;
            VariableSimple vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Nitrógeno");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "CO2");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "H2S");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "H2O");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "He");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Metano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Etano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Propano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "IsoButano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "n-Butano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "IsoPentano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "n-Pentano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Hexano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Heptano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Octano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Nonano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Decano");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "O2");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "CO");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "H2");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;
            vb = (VariableSimple)variable("Composición de gas", "Cromatografía", "Ar");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            return true;
        }

        private bool manejador0x06(byte f, byte[] respuesta, Correctora c)
        {
            // Reads twelve consecutive floats from byte 1. The wire order differs from the
            // declaration order: differential pressure comes tenth, after the two hourly totals.
            int index = 1;
            VariableSimple vb = (VariableSimple)variable("Actuales", "Instantáneos", "Presión");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instantáneos", "Temperatura");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instantáneos", "Caudal corregido");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instantáneos", "Caudal corregido a 9300 Kcal/m3");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instantáneos", "Fpv");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instantáneos", "HeatVal");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instantáneos", "SpGr");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Acumulado Horario", "Vol. corregido acumulado");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Acumulado Horario", "Vol. corregido a 9300 Kcal/m3");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instantáneos", "Presión diferencial");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Acumulado Diario", "Vol. corregido acumulado");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Acumulado Diario", "Vol. corregido a 9300 Kcal/m3");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();

            return true;
        }

        private bool manejador0x07(byte f, byte[] respuesta, Correctora c)
        {
            // Layout: a float value at byte 1, a UInt16 A/D count at byte 5 and a freeze byte at
            // byte 7. Only 0xFF counts as frozen.
            int index = 1;
            VariableSimple vb = (VariableSimple)variable("Actuales", "Instant", "Temp_Inst_Valor");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instant", "Temp_Inst_AD");
            vb.Dato = BitConverter.ToUInt16(respuesta, index);
            vb.sincronizar();
            index += 2;

            byte tempfrozen = respuesta[index];
            temperaturaCongelada = (tempfrozen == 0xFF ? true : false);

            return true;
        }

        private bool manejador0x08(byte f, byte[] respuesta, Correctora c)
        {
            // Same layout as manejador0x07, for pressure.
            int index = 1;
            VariableSimple vb = (VariableSimple)variable("Actuales", "Instant", "Pres_Inst_Valor");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instant", "Pres_Inst_AD");
            vb.Dato = BitConverter.ToUInt16(respuesta, index);
            vb.sincronizar();
            index += 2;

            byte presfrozen = respuesta[index];
            presionCongelada = (presfrozen == 0xFF ? true : false);

            return true;
        }

        private bool manejador0x09(byte f, byte[] respuesta, Correctora c)
        {
            // Two signed 16-bit pointers, daily then hourly.
            int index = 1;
            VariableSimple vb = (VariableSimple)variable("Históricos", "Punteros", "Puntero Diario");
            vb.Dato = BitConverter.ToInt16(respuesta, index);
            vb.sincronizar();
            index += 2;

            vb = (VariableSimple)variable("Históricos", "Punteros", "Puntero Horario");
            vb.Dato = BitConverter.ToInt16(respuesta, index);
            vb.sincronizar();
            index += 2;

            return true;
        }

        private bool manejador0x10(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x11(byte f, byte[] respuesta, Correctora c)
        {
            // The reply holds four blocks of five: floats at bytes 1–20, UInt16 at 21–30, floats
            // at 31–50 and UInt16 at 51–60. Entry i reads from 1+4i, 21+2i, 31+4i and 51+2i. For i
            // = 1 the reads are at 5, 23, 35 and 53.
            int CANT_ENTRADAS_CURVA = 5;
            int index = 1;
            CalibracionHistorica curva = (CalibracionHistorica)variable("Calibración Temperatura", "Curva calibración", "Temperatura");
            curva.BorrarTodasEntradas();
            for (int i = 0; i < CANT_ENTRADAS_CURVA; i++)
            {
                int primera_direccion = index;
                string v1 = "Temp. " + (i + 1).ToString();
                float v2 = BitConverter.ToSingle(respuesta, index);
                // From 1+4i, adding (5−i)·4 and then i·2 lands on 21+2i, the i-th item of the next
                // block. The later steps repeat this for the other two blocks.
                index += (CANT_ENTRADAS_CURVA - i) * 4;
                index += i * 2;
                ushort v3 = BitConverter.ToUInt16(respuesta, index);
                index += (CANT_ENTRADAS_CURVA - i) * 2;
                index += i * 4;
                float v4 = BitConverter.ToSingle(respuesta, index);
                index += (CANT_ENTRADAS_CURVA - i) * 4;
                index += i * 2;
                ushort v5 = BitConverter.ToUInt16(respuesta, index);
                // Going back to the start plus 4 moves to the next entry of the first float block.
                index = primera_direccion + 4;
                curva.agregarEntrada(v1, v2, v3, v4, v5);

            }
            // The curve is synced only after all five entries are added.
            curva.sincronizar();

            return true;
        }

        private bool manejador0x12(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x14(byte f, byte[] respuesta, Correctora c)
        {
            // Unlike the write acknowledgements, there are no parameters to sync. Only the local
            // flag changes, and only on 6; any other reply returns false.
            bool ret = false;
            if (respuesta[1] == 6)
            {
                temperaturaCongelada = true;
                ret = true;
            }
            return ret;
        }

        private bool manejador0x15(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = false;
            if (respuesta[1] == 6)
            {
                temperaturaCongelada = false;
                ret = true;
            }
            return ret;
        }

        private bool manejador0x13(byte f, byte[] respuesta, Correctora c)
        {
            int CANT_ENTRADAS_CURVA = 5;
            // Same layout and index arithmetic as manejador0x11, for the pressure curve.
            int index = 1;
            CalibracionHistorica curva = (CalibracionHistorica)variable("Calibración Presión", "Curva calibración", "Presión");
            curva.BorrarTodasEntradas();
            for (int i = 0; i < CANT_ENTRADAS_CURVA; i++)
            {
                int primera_direccion = index;
                string v1 = "Presión " + (i + 1).ToString();
                float v2 = BitConverter.ToSingle(respuesta, index);
                index += (CANT_ENTRADAS_CURVA - i) * 4;
                index += i * 2;
                ushort v3 = BitConverter.ToUInt16(respuesta, index);
                index += (CANT_ENTRADAS_CURVA - i) * 2;
                index += i * 4;
                float v4 = BitConverter.ToSingle(respuesta, index);
                index += (CANT_ENTRADAS_CURVA - i) * 4;
                index += i * 2;
                ushort v5 = BitConverter.ToUInt16(respuesta, index);
                index = primera_direccion + 4;
                curva.agregarEntrada(v1, v2, v3, v4, v5);

            }
            curva.sincronizar();
            return true;
        }

        private bool manejador0x1A(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x1B(byte f, byte[] respuesta, Correctora c)
        {
            // Same layout again, for the differential pressure curve.
            int CANT_ENTRADAS_CURVA = 5;
            int index = 1;
            CalibracionHistorica curva = (CalibracionHistorica)variable("Calibración Presión Diferencial", "Curva calibración", "Presión Diferencial");
            curva.BorrarTodasEntradas();
            for (int i = 0; i < CANT_ENTRADAS_CURVA; i++)
            {
                int primera_direccion = index;
                string v1 = "Pres. Dif. " + (i + 1).ToString();
                float v2 = BitConverter.ToSingle(respuesta, index);
                index += (CANT_ENTRADAS_CURVA - i) * 4;
                index += i * 2;
                ushort v3 = BitConverter.ToUInt16(respuesta, index);
                index += (CANT_ENTRADAS_CURVA - i) * 2;
                index += i * 4;
                float v4 = BitConverter.ToSingle(respuesta, index);
                index += (CANT_ENTRADAS_CURVA - i) * 4;
                index += i * 2;
                ushort v5 = BitConverter.ToUInt16(respuesta, index);
                index = primera_direccion + 4;
                curva.agregarEntrada(v1, v2, v3, v4, v5);

            }
            curva.sincronizar();
            return true;
        }

        private bool manejador0x1C(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x1D(byte f, byte[] respuesta, Correctora c)
        {
            // Two floats from byte 1: zero, then span.
            int index = 1;
            VariableSimple zero = variableSimple("Calibración Presión Diferencial", "Cero y span", "Cero");
            zero.Dato = BitConverter.ToSingle(respuesta, index);
            zero.sincronizar();
            index += 4;

            VariableSimple span = variableSimple("Calibración Presión Diferencial", "Cero y span", "Span");
            span.Dato = BitConverter.ToSingle(respuesta, index);
            span.sincronizar();
            index += 4;

            return true;
        }

        private bool manejador0x1E(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x1F(byte f, byte[] respuesta, Correctora c)
        {
            int index = 1;
            VariableSimple zero = variableSimple("Calibración Presión", "Cero y span", "Cero");
            zero.Dato = BitConverter.ToSingle(respuesta, index);
            zero.sincronizar();
            index += 4;
            VariableSimple span = variableSimple("Calibración Presión", "Cero y span", "Span");
            span.Dato = BitConverter.ToSingle(respuesta, index);
            span.sincronizar();
            index += 4;

            return true;
        }

        private bool manejador0x16(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = false;
            if (respuesta[1] == 6)
            {
                presionCongelada = true;
                ret = true;
            }
            return ret;
        }

        private bool manejador0x17(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = false;
            if (respuesta[1] == 6)
            {
                presionCongelada = false;
                ret = true;
            }
            return ret;
        }

        private bool manejador0x18(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = false;
            if (respuesta[1] == 6)
            {
                presionDiferencialCongelada = true;
                ret = true;
            }
            return ret;
        }

        private bool manejador0x19(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = false;
            if (respuesta[1] == 6)
            {
                presionDiferencialCongelada = false;
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Acknowledgement of the clock write. On 6 the time and date variables are synced.
        /// </summary>
        private bool manejador0x0E(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }


        private bool manejador0x0F(byte f, byte[] respuesta, Correctora c)
        {
            // The time float comes first, then the date float.
            int index = 1;
            VariableSimple vb = variableSimple("Calendario", "Fecha y hora", "Hora correctora");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = variableSimple("Calendario", "Fecha y hora", "Fecha correctora");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            return true;
        }

        private bool manejador0x20(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x21(byte f, byte[] respuesta, Correctora c)
        {
            int index = 1;
            VariableSimple zero = variableSimple("Calibración Temperatura", "Cero y span", "Cero");
            zero.Dato = BitConverter.ToSingle(respuesta, index);
            zero.sincronizar();
            index += 4;
            VariableSimple span = variableSimple("Calibración Temperatura", "Cero y span", "Span");
            span.Dato = BitConverter.ToSingle(respuesta, index);
            span.sincronizar();
            index += 4;

            return true;
        }

        private bool manejador0x24(byte f, byte[] respuesta, Correctora c)
        {
            int index = 1;
            // Same layout as manejador0x07: float, UInt16, then a freeze byte where 0xFF means
            // frozen.
            VariableSimple vb = (VariableSimple)variable("Actuales", "Instant", "PresDiff_Inst_Valor");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Actuales", "Instant", "PresDiff_Inst_AD");
            vb.Dato = BitConverter.ToUInt16(respuesta, index);
            vb.sincronizar();
            index += 2;

            byte presDifCongelada = respuesta[index];
            presionDiferencialCongelada = (presDifCongelada == 0xFF ? true : false);

            return true;
        }

        private bool manejador0x0A(byte f, byte[] respuesta, Correctora c)
        {
            // Decodes one record, numbered with the current cursor value. It is added only if the
            // entry's item count equals the list's column count.
            int index = 1;
            VariableLista hist = HistoricoDiarios;
            int registro = regHistoricoDiarioUltimo;
            List<object> entrada = tomarEntradaHistorico(registro, respuesta, ref index);
            if (entrada.Count == hist.Columnas.Length)
            {
                hist.AgregarEntrada(entrada.ToArray());
            }
            // Advancing the cursor makes the next request in the sequence ask for the following
            // record.
            this.regHistoricoDiarioUltimo++;
            hist.sincronizar();

            return true;
        }

        private bool manejador0x2A(byte f, byte[] respuesta, Correctora c)
        {
            // Four 40-byte records sit back to back. index carries over between calls to
            // tomarEntradaHistorico, and the records are numbered from the cursor upward. For
            // example, a cursor of 5 yields registers 0005 to 0008 and leaves the cursor at 9.
            int index = 1;
            VariableLista hist = HistoricoDiarios;
            int registro = regHistoricoDiarioUltimo;

            for (int i = 0; i < 4; i++)
            {
                List<object> entrada = tomarEntradaHistorico(registro, respuesta, ref index);
                if (entrada.Count == hist.Columnas.Length)
                {
                    hist.AgregarEntrada(entrada.ToArray());
                }
                registro++;
            }
            this.regHistoricoDiarioUltimo += 4;
            hist.sincronizar();

            return true;
        }

        private bool manejador0x4A(byte f, byte[] respuesta, Correctora c)
        {
            int index = 1;
            VariableLista hist = HistoricoDiarios;
            int registro = regHistoricoDiarioUltimo;

            for (int i = 0; i < 12; i++)
            {
                List<object> entrada = tomarEntradaHistorico(registro, respuesta, ref index);
                if (entrada.Count == hist.Columnas.Length)
                {
                    hist.AgregarEntrada(entrada.ToArray());
                }
                registro++;
            }
            this.regHistoricoDiarioUltimo += 12;
            hist.sincronizar();
            return true;
        }

        private bool manejador0x0B(byte f, byte[] respuesta, Correctora c)
        {
            // Single hourly record. It follows the same rules as manejador0x0A, on the hourly
            // cursor.
            int index = 1;
            VariableLista hist = HistoricoHorarios;
            int registro = regHistoricoHorarioUltimo;
            List<object> entrada = tomarEntradaHistorico(registro, respuesta, ref index);
            if (entrada.Count == hist.Columnas.Length)
            {
                hist.AgregarEntrada(entrada.ToArray());
            }
            this.regHistoricoHorarioUltimo++;
            hist.sincronizar();

            return true;
        }

        private bool manejador0x2B(byte f, byte[] respuesta, Correctora c)
        {
            // Four hourly records per reply. The cursor advances by 4, as in manejador0x2A.
            int index = 1;
            VariableLista hist = HistoricoHorarios;
            int registro = regHistoricoHorarioUltimo;

            for (int i = 0; i < 4; i++)
            {
                List<object> entrada = tomarEntradaHistorico(registro, respuesta, ref index);
                if (entrada.Count == hist.Columnas.Length)
                {
                    hist.AgregarEntrada(entrada.ToArray());
                }
                registro++;
            }
            this.regHistoricoHorarioUltimo += 4;
            hist.sincronizar();

            return true;
        }

        private bool manejador0x4B(byte f, byte[] respuesta, Correctora c)
        {
            int index = 1;
            VariableLista hist = HistoricoHorarios;
            int registro = regHistoricoHorarioUltimo;

            for (int i = 0; i < 12; i++)
            {
                List<object> entrada = tomarEntradaHistorico(registro, respuesta, ref index);
                if (entrada.Count == hist.Columnas.Length)
                {
                    hist.AgregarEntrada(entrada.ToArray());
                }
                registro++;
            }
            this.regHistoricoHorarioUltimo += 12;
            hist.sincronizar();
            return true;
        }

        private bool manejador0x0C(byte f, byte[] respuesta, Correctora c)
        {
            // Shared acknowledgement for both port writes. On 6, the parameters of whichever port
            // code f names are synced.
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x0D(byte f, byte[] respuesta, Correctora c)
        {
            int index = 1;
            // Five single bytes from byte 1, stored as the raw codes that the possible values
            // translate.
            VariableSimple vb = (VariableSimple)variable("Puertos", "Puerto Esclavo", "Dirección Modbus"); vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Esclavo", "Velocidad"); vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Esclavo", "Paridad"); vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Esclavo", "Bits de datos"); vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Esclavo", "Bit de stop"); vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            return true;
        }

        private bool manejador0x27(byte f, byte[] respuesta, Correctora c)
        {
            // Unlike the plain history handlers, the chromatography entry is added without
            // comparing its item count with the column count.
            int index = 1;
            VariableLista hist = HistDiaCroma;
            int registro = regHistCromaDiaUltimo;
            List<object> entrada = tomarEntradaHistoricoCroma(registro, respuesta, ref index);
            hist.AgregarEntrada(entrada.ToArray());
            this.regHistCromaDiaUltimo++;
            hist.sincronizar();
            return true;
        }

        private bool manejador0x28(byte f, byte[] respuesta, Correctora c)
        {
            // Same as manejador0x27, on the hourly chromatography list and cursor.
            int index = 1;
            VariableLista hist = HistHoraCroma;
            int registro = regHistCromaHoraUltimo;
            List<object> entrada = tomarEntradaHistoricoCroma(registro, respuesta, ref index);
            hist.AgregarEntrada(entrada.ToArray());
            this.regHistCromaHoraUltimo++;
            hist.sincronizar();
            return true;
        }

        private bool manejador0x2C(byte f, byte[] respuesta, Correctora c)
        {
            // Each of the 12 alarms occupies 18 bytes from byte 1: a date float, a time float,
            // nine skipped bytes and the alarm code at offset 17. The final step of each loop
            // moves index to the next 18-byte boundary.
            int index = 1;

            int CANT_ALARMAS_X_FUNCION = 12;
            VariableLista alarm = (VariableLista)variable("Eventos y alarmas", "Alarmas", "Alarmas");
            // The page number comes from the pointer leerAlarmas just wrote, not from the reply.
            alarm.PaginaActual = this.ultimaPaginaLeidaDeAlarmas;
            // The display list holds only this page, while auditAlarmas keeps accumulating across
            // pages.
            alarm.BorrarTodasEntradas();
            for (int i = 0; i < CANT_ALARMAS_X_FUNCION; i++)
            {
                int start_entry = index;
                object[] entry = new object[alarm.Columnas.Length];

                float fecha = BitConverter.ToSingle(respuesta, index);
                index += 4;
                float hora = BitConverter.ToSingle(respuesta, index) * 100;
                index += 4;
                if (!Utilidades.esValidaFecha(fecha) ||
                    !Utilidades.esValidaTiempo(hora))
                {
                    entry[0] = null;
                }
                else
                {
                    entry[0] = Utilidades.convertirFechaHora2DateTime(fecha, hora);
                }
                index++;
                index += 4;
                index += 4;
                // Codes 1 to 11 map to fixed texts. Any other code, 0 included, gives an empty
                // description.
                switch (respuesta[index])
                {
                    case 1: entry[1] = "Sensor de presion desconectado"; break;
                    case 2: entry[1] = "Sensor de presion conectado"; break;
                    case 3: entry[1] = "Sensor de presion fuera de rango"; break;
                    case 4: entry[1] = "Sensor de presion diferencial desconectado"; break;
                    case 5: entry[1] = "Sensor de presion diferencial conectado"; break;
                    case 6: entry[1] = "Sensor de presion diferencial fuera de rango"; break;
                    case 7: entry[1] = "Sensor de temperatura desconectado"; break;
                    case 8: entry[1] = "Sensor de temperatura conectado"; break;
                    case 9: entry[1] = "Sensor de temperatura fuera de rango"; break;
                    case 10: entry[1] = "Falla comunicación con cromatografo"; break;
                    case 11: entry[1] = "Comunicación con cromatografo normal"; break;
                    default: entry[1] = ""; break;
                }
                index++;

                alarm.AgregarEntrada(entry);
                // The same entry goes to the audit list, so the report sees every page read since
                // reporteAuditable.
                auditAlarmas.AgregarEntrada(entry);

                // Here index is already start + 18, so this adds 0. It keeps each entry at 18
                // bytes if the parsing above changes.
                index += 18 - (index - start_entry);
            }
            alarm.sincronizar();

            return true;
        }

        private bool manejador0x29(byte f, byte[] respuesta, Correctora c)
        {
            int index = 1;

            int CANT_EVENTOS_X_FUNCION = 12;
            // Appends to the list found under Internas with the name auditEventos, the name given
            // at construction to the auditEventos field's list.
            VariableLista eventosAuditables = variableLista("Eventos y alarmas", "Internas", "auditEventos");
            VariableLista eventos = (VariableLista)variable("Eventos y alarmas", "Eventos", "Eventos");
            eventos.PaginaActual = this.ultimaPaginaLeidaDeEventos;
            eventos.BorrarTodasEntradas();
            for (int i = 0; i < CANT_EVENTOS_X_FUNCION; i++)
            {
                int start_entry = index;
                object[] entry = new object[eventos.Columnas.Length];

                // Each event is 18 bytes: date and time floats, previous and new value floats, a
                // type byte and a variable byte.
                float fecha = BitConverter.ToSingle(respuesta, index);
                index += 4;
                float hora = BitConverter.ToSingle(respuesta, index) * 100;
                index += 4;
                if (!Utilidades.esValidaFecha(fecha) ||
                    !Utilidades.esValidaTiempo(hora))
                {
                    entry[0] = null;
                }
                else
                {
                    entry[0] = Utilidades.convertirFechaHora2DateTime(fecha, hora);
                }
                entry[2] = BitConverter.ToSingle(respuesta, index);
                index += 4;
                entry[3] = BitConverter.ToSingle(respuesta, index);
                index += 4;
                byte tipo = respuesta[index];
                // Type 1 is a change, 2 a calibration and 3 a system event. Any other value shows
                // as "Ninguno".
                switch (tipo)
                {
                    case 1: entry[1] = "Cambio"; break;
                    case 2: entry[1] = "Calibración"; break;
                    case 3: entry[1] = "Sistema"; break;
                    default: entry[1] = "Ninguno"; break;
                }
                index++;

                byte variab = respuesta[index];
                entry[4] = "";
                // The variable byte is interpreted by type. A pair that is not listed leaves the
                // description empty.
                switch (tipo)
                {
                    case 1: // Cambio.
                        switch (variab)
                        {
                            case 1: entry[4] = "Presión Base"; break;
                            case 2: entry[4] = "Temperatura Base"; break;
                            case 3: entry[4] = "Presión Atmosférica"; break;
                            // For the static pressure gauge, 255 shows as "Relativa" and any other
                            // value as "Absoluta", replacing both floats with text.
                            case 4:
                                entry[4] = "Medidor de Presión Estática";
                                // entry[1] always holds "Cambio" in this branch, since type 1 set
                                // it above.
                                if (entry[1].Equals("Cambio"))
                                {
                                    if ((float)entry[2] == 255)
                                    {
                                        entry[2] = "Relativa";
                                    }
                                    else
                                    {
                                        entry[2] = "Absoluta";
                                    }
                                    if ((float)entry[3] == 255)
                                    {
                                        entry[3] = "Relativa";
                                    }
                                    else
                                    {
                                        entry[3] = "Absoluta";
                                    }
                                }
                                break;
                            case 5: entry[4] = "Presión Diferencial"; break;
                            case 6: entry[4] = "Hora de contrato"; break;
                            case 7: entry[4] = "Diametro placa"; break;
                            case 8: entry[4] = "Diametro caño"; break;
                            case 9: entry[4] = "K-Factor"; break;
                            // 0 and 255 become text. Any other value stays a float.
                            case 10:
                                entry[4] = "Tipo de turbina (alta / baja frecuencia)";
                                if (entry[1].Equals("Cambio"))
                                {
                                    if ((float)entry[2] == 0)
                                    {
                                        entry[2] = "Baja frecuencia";
                                    }
                                    else if ((float)entry[2] == 255)
                                    {
                                        entry[2] = "Alta frecuencia";
                                    }
                                    if ((float)entry[3] == 0)
                                    {
                                        entry[3] = "Baja frecuencia";
                                    }
                                    else if ((float)entry[3] == 255)
                                    {
                                        entry[3] = "Alta frecuencia";
                                    }
                                }
                                break;
                            case 11: entry[4] = "Preset de pulsos"; break;
                            case 12: entry[4] = "Fecha y hora"; break;
                            case 13: entry[4] = "Límite inferior de temperatura"; break;
                            case 14: entry[4] = "Límite superior de temperatura"; break;
                            case 15: entry[4] = "Límite inferior de presión estática"; break;
                            case 16: entry[4] = "Límite superior de presión estática"; break;
                            case 17: entry[4] = "Límite inferior de presión diferencial"; break;
                            case 18: entry[4] = "Límite superior de presión diferencial"; break;
                            case 19:
                                entry[4] = "Cromatografía en línea";
                                if (entry[1].Equals("Cambio"))
                                {
                                    // 0 shows as "Fija" and any other value as "En linea".
                                    entry[2] = ((float)entry[2] == 0 ? "Fija" : "En linea");
                                    entry[3] = ((float)entry[3] == 0 ? "Fija" : "En linea");
                                }
                                break;
                            case 20: entry[4] = "Master MVS (Activo / No activo)"; break;
                            case 21: entry[4] = "Master - Registro Presión"; break;
                            case 22: entry[4] = "Master - Registro Temperatura"; break;
                            case 23: entry[4] = "Master - Registro Presión Diferencial"; break;
                            case 24: entry[4] = "Master - Registro Caudal corregido a 9300 Kcal/m3"; break;
                            case 25: entry[4] = "Master - Unidades Presión"; break;
                            case 26: entry[4] = "Master - Unidades Temperatura"; break;
                            case 27: entry[4] = "Master - Unidades Presión Diferencial"; break;
                            case 28: entry[4] = "Master - Unidades Caudal corregido a 9300 Kcal/m3"; break;
                            case 29: entry[4] = "Cromatografía fija"; break;
                            case 30: entry[4] = "Congelo valor de temperatura"; break;
                            case 31: entry[4] = "Descongelo valor de temperatura"; break;
                            case 32: entry[4] = "Congelo valor de presión"; break;
                            case 33: entry[4] = "Descongelo valor de presión"; break;
                            case 34: entry[4] = "Congelo valor de presión diferencial"; break;
                            case 35: entry[4] = "Descongelo valor de presión diferencial"; break;
                            case 36: entry[4] = "Congelo valor de caudal sin corregir"; break;
                            case 37: entry[4] = "Descongelo valor de caudal sin corregir"; break;
                            case 49: entry[4] = "N2"; break;
                            case 50: entry[4] = "CO2"; break;
                            case 51: entry[4] = "H2S"; break;
                            case 52: entry[4] = "H2O"; break;
                            case 53: entry[4] = "He"; break;
                            case 54: entry[4] = "CH4"; break;
                            case 55: entry[4] = "C2H6"; break;
                            case 56: entry[4] = "C3H8"; break;
                            case 57: entry[4] = "iC4H10"; break;
                            case 58: entry[4] = "nc4H10"; break;
                            case 59: entry[4] = "iC5H12"; break;
                            case 60: entry[4] = "nC5H12"; break;
                            case 61: entry[4] = "C6H14"; break;
                            case 62: entry[4] = "C7H16"; break;
                            case 63: entry[4] = "C8H18"; break;
                            case 64: entry[4] = "C9H20"; break;
                            case 65: entry[4] = "C10H22"; break;
                            case 66: entry[4] = "02"; break;
                            case 67: entry[4] = "C0"; break;
                            case 68: entry[4] = "H2"; break;
                            case 69: entry[4] = "Ar"; break;
                        }
                        break;
                    case 2: // Calibración.
                        switch (variab)
                        {
                            // Calibration events name which transmitter was calibrated. Their
                            // value floats are left as read.
                            case 1: entry[4] = "Transmisor de Temperatura"; break;
                            case 2: entry[4] = "Transmisor de Presión"; break;
                            case 3: entry[4] = "Transmisor de Presión Diferencial"; break;
                        }
                        break;
                    case 3: // Sistema.
                        switch (variab)
                        {
                            case 1: entry[4] = "Sistema Reinicio"; break;
                            case 2: entry[4] = "Apagado Sistema"; break;
                        }
                        break;
                }
                // Steps past the variable byte, completing 18 bytes for this entry.
                index++;

                eventos.AgregarEntrada(entry);
                eventosAuditables.AgregarEntrada(entry);
                // As with alarms, this adds 0 because index is already start + 18.
                index += 18 - (index - start_entry);
            }
            // Only the display list is synced here.
            eventos.sincronizar();

            return true;
        }

        private bool manejador0x43(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x50(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;

            return ret;
        }

        private bool manejador0x52(byte f, byte[] respuesta, Correctora c)
        {
            bool ret = true;
            if (respuesta[1] != 6)
                ret = false;
            else
            {
                syncFuncParams(f);
            }
            return ret;
        }

        private bool manejador0x23(byte f, byte[] respuesta, Correctora c)
        {
            // Six single bytes, four UInt16 counters, two floats and two bytes: 24 bytes from byte
            // 1.
            int index = 1;
            VariableSimple vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Dirección Modbus");
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Velocidad");
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Paridad");
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Bits de datos");
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Bit de stop");
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Tiempo espera");
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;

            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Tiempo entre encuesta");
            // The UInt16 values start right after the six single-byte settings, at byte 7.
            vb.Dato = BitConverter.ToUInt16(respuesta, index);
            vb.sincronizar();
            index += 2;
            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Encuestas");
            vb.Dato = BitConverter.ToUInt16(respuesta, index);
            vb.sincronizar();
            index += 2;

            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Inválidas por tiempo de espera");
            vb.Dato = BitConverter.ToUInt16(respuesta, index);
            vb.sincronizar();
            index += 2;

            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Inválidas por LRC");
            vb.Dato = BitConverter.ToUInt16(respuesta, index);
            vb.sincronizar();
            index += 2;

            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Eficiencia");
            // Efficiency and the non-normalized total are floats shown with two decimals.
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "No normalizado");
            vb.Dato = BitConverter.ToSingle(respuesta, index);
            vb.sincronizar();
            index += 4;

            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Cromatografía en linea");
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;
            vb = (VariableSimple)variable("Puertos", "Puerto Maestro", "Linea");
            vb.Dato = respuesta[index];
            vb.sincronizar();
            index++;

            return true;
        }

        private void requestRetries(byte funcion, int retries)
        {
            // El reintento de funciones suele tirar muchos reintentos en batch de informes auditables.
            // A partir del segundo reintento se vuelve a hacer login, salvo que el reintento sea del propio login.
            if (retries >= 2 && funcion != (byte)CodigoFuncion.Login)
                ejecutarFuncion((byte)CodigoFuncion.Login, PrioridadEjecucion.Alta, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Toma todos los costos de funciones sincroniza las variables sincronizadas modificarlos.
        /// </summary>
        /// <param name="f"></param>
        private void syncFuncParams(byte f)
        {
            // Unknown codes are ignored. For a known code, every parameter variable registered in
            // agregarFunciones is synced; for example, code 30 syncs the pressure zero and span.
            if (existeFuncion(f))
            {
                foreach (Variable v in funcion(f).Parametros)
                {
                    v.sincronizar();
                }
            }
        }
        #endregion // Metodos privados 
    }
}
