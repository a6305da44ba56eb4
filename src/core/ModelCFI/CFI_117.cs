/*
 * Drives one metering device over a serial port with LRC-checked frames, as a Correctora subclass.
 * At construction it builds a tree of named variables (facility, group, name), registers one
 * request function per protocol code together with a reply handler, and tells each group which
 * codes read and write it. Public read and write methods only call ejecutarFuncion; the matching
 * handler decodes the reply bytes at fixed offsets into the variables and calls sincronizar, and
 * write handlers sync their parameter variables only when the second reply byte is 0x06. Historic
 * records are fetched as a Secuencia of 12-, 4- and 1-record functions whose handlers advance a
 * shared record counter, and the audit report copies local variables, collected alarm and event
 * pages and historic lists into a Reporte template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO.Ports;
using Correctoras.src.core;
using Correctoras.Properties;
using Correctoras.src.core.Unidades;
using Correctoras.src.core.enums;

namespace Correctoras.src.core.ModelCFI
{
    /// <summary>
    /// Implements ICorrectoraAuditable through reporteAuditable and confeccionarAuditable. Every
    /// value shown by the getters and written into the report comes from local variables, so it is
    /// only as current as the last read function whose handler filled it; the setters change local
    /// values only, and a matching write function must be sent afterwards.
    /// </summary>
    public class CFI_117 : Correctora, ICorrectoraAuditable
    {
        /// <summary>
        /// Capacities passed to agregarVariableHistorico for the daily and hourly lists; 840 is 24
        /// times 35.
        /// </summary>
        public const int CantidadRegHistDiarios = 35;
        public const int CantidadRegHistHorarios = 840;

        /// <summary>
        /// Download sequence in flight, or null. The two leerRegistrosHistoricos methods assign it
        /// and FinDescarga and DescargaCancelada clear it, so estoyDescargandoHistoricos and
        /// cancelarDescargaHistorico treat null as no download. Both the daily and hourly downloads
        /// use this single field, so starting one replaces the reference to any earlier sequence.
        /// </summary>
        protected Secuencia secDescargar;

        #region variables internas para manejo de picos de presion
        /// <summary>
        /// Local record of the device freeze state. Only manejador0x14 and 0x15 (temperature) and
        /// 0x16 and 0x17 (pressure) change these flags, and only on an acknowledged reply, so they
        /// stay false until a freeze command succeeds.
        /// </summary>
        private bool temperaturaCongelada;
        private bool presionCongelada;
        #endregion

        #region variables para reporte auditable
        /// <summary>
        /// Report last returned by reporteAuditable; HaciendoReporteAuditable reads its Terminado
        /// flag, and a later call to reporteAuditable replaces it.
        /// </summary>
        private Reporte rpAudit;
        /// <summary>
        /// True from construction and after each desconectar; manejador0x01 clears it when it
        /// raises OnPrimerLogin, so that event fires at most once per connection.
        /// </summary>
        private bool primerLogin;
        /// <summary>
        /// Collect every alarm and event row downloaded since the last reporteAuditable call,
        /// across all pages read in between. The visible Alarmas and Eventos lists are cleared on
        /// each page download and hold only the latest page, whereas these keep growing until
        /// reporteAuditable empties them.
        /// </summary>
        private VariableLista auditAlarmas;
        private VariableLista auditEventos;
        #endregion

        #region enums
        /// <summary>
        /// Function codes sent in the request and used as keys for the Funcion and its handler.
        /// Every code other than Ninguna gets a Funcion and a handler in agregarFunciones or
        /// agregarFuncionDeLogin. Reads and writes of the same data come in pairs, and each
        /// historic list has a 1-, 4- and 12-record download variant.
        /// </summary>
        public enum CodigoFuncion : int
        {
            Ninguna = 0x00,
            Login = 0x01,

            EscribirConfiguracion = 0x02,
            LeerConfiguracion = 0x03,

            EscribirCromatografia = 0x04,
            LeerCromatografia = 0x05,

            LeerActualesInstantaneos = 0x06,
            LeerTemperatura = 0x07,
            LeerPresion = 0x08,
            LeerPunteroHistoricos = 0x09,

            LeerCalibracionTemperatura = 0x11,
            EscribirCalibTemperatura = 0x10,
            CongelarTemperatura = 0x14,
            DescongelarTemperatura = 0x15,

            LeerCalibracionPresion = 0x13,
            EscribirCalibPresion = 0x12,
            CongelarPresion = 0x16,
            DescongelarPresion = 0x17,

            DescargarRegHistDiario = 0x0A,
            DescargarRegHistHorario = 0x0B,

            LeerConfigPuerto = 0x0D,
            EscribirConfigPuerto = 0x0C,

            LeerFechaHoraEquipo = 0x0F,
            EscribirFechaHoraEquipo = 0x0E,

            LeerConfigSalidaSTD = 0x30,
            EscribirConfigSalidaSTD = 0x36,
            LeerConfigSalidaACT = 0x31,
            EscribirConfigSalidaACT = 0x37,


            /// <summary>
            /// The 4- and 12-record variants are chosen together with the single-record codes by
            /// the {12, 4, 1} table in leerRegistrosHistoricosDiarios and
            /// leerRegistrosHistoricosHorarios.
            /// </summary>
            DescargarCuatroRegHistDiario = 0x2A,
            DescargarCuatroRegHistHorario = 0x2B,
            DescargarDoceRegHistDiario = 0x4A,
            DescargarDoceRegHistHorario = 0x4B,

            /// <summary>
            /// Both download one page of records selected by the pointer variable the function
            /// carries as its parameter; each page is decoded as 12 records of 18 bytes.
            /// </summary>
            DescargarAlarmas = 0x2C,
            DescargarEventos = 0x29,

            LeerConfigAlarmas = 0x42,
            EscribirConfigAlarmas = 0x43
        };
        #endregion

        #region constructor
        /// <summary>
        /// The frame check is fixed to LRC through the base constructor. The order of the calls
        /// below matters: agregarVariables must create the variable tree before agregarFunciones
        /// and asignarDescargaEnviarAGrupos, which look up variables and groups by path.
        /// </summary>
        public CFI_117(string com, int baudRate, int dataBit, Parity parity, 
            StopBits stop, bool trabajarSinConexion)
            :   base(com, baudRate, dataBit, parity, stop,trabajarSinConexion,
                TipoValidTrama.LRC)
        {
            this.Nombre = "CFI-117";

            // These two nulls are replaced during agregarVariables, where agregarAlarmasEventos
            // creates both audit lists.
            this.auditEventos = null;
            this.auditAlarmas = null;
            this.agregarVariables();
            this.agregarFunciones();
            this.asignarDescargaEnviarAGrupos();
            this.secDescargar = null;
            // Write functions that pass TimeOutEscritura get five times the read timeout set on
            // the next line; functions sent without an explicit timeout use whatever the base
            // class applies.
            this.TimeOutEscritura = 10000;
            this.TimeOutLectura = 2000;
            this.temperaturaCongelada = false;
            this.presionCongelada = false;
            this.rpAudit = null;
            this.primerLogin = true;

            // requestRetries can queue a login when a function is being resent; see that method
            // for the threshold.
            this.OnRequestRetry += new RequestResent(this.requestRetries);
        }
        #endregion

        #region destructor
        /// <summary>
        /// Runs on finalization and cancels a download sequence that is still referenced, so an
        /// abandoned instance does not leave its sequence running.
        /// </summary>
        ~CFI_117()
        {
            if (this.secDescargar != null)
            {
                this.secDescargar.Cancelar();
            }
        }
        #endregion

        #region eventos propios
        /// <summary>
        /// Declared with new, these hide the base-class events: handlers attached through a
        /// Correctora-typed reference go to the base events, which this class does not raise. The
        /// download events are raised by InicioDescarga, FinDescarga and DescargaCancelada, and
        /// OnPrimerLogin by manejador0x01.
        /// </summary>
        public new event Secuencia.Progreso ProgresHistDiario;
        public new event Secuencia.Progreso ProgresHistHorario;
        public new event Correctora.EventoDeHistorico OnInicioDescarga;
        public new event Correctora.EventoDeHistorico OnCancelarDescargaHistorico;
        public new event Correctora.EventoDeHistorico OnFinDescargaHistorico;

        public new event Correctora.ComienzoReporteAuditable OnComienzoAuditable;
        public new event Correctora.ErrorReporteAuditable OnErrorAuditable;
        public new event Correctora.FinReporteAuditable OnFinAuditable;
        public new event Correctora.PrimerLogin OnPrimerLogin;
        #endregion

        #region metodos relativos a la conexion / sesion
        /// <summary>
        /// Besides closing the connection in the base class, re-arms primerLogin so the next
        /// acknowledged login raises OnPrimerLogin again.
        /// </summary>
        public override void desconectar()
        {
            base.desconectar();
            this.primerLogin = true;
        }

        /// <summary>
        /// Stores the password in the Contraseña variable and syncs it, then sends function 0x01,
        /// whose Funcion carries that variable as its only parameter. The valTipo argument is not
        /// used; the frame is always LRC. No result is returned here: manejador0x01 sets logged
        /// when the reply's second byte is 0x06.
        /// </summary>
        public override void login(string password, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            VariableSimple var = (VariableSimple)variable("Cálculo y Sistema", "Contraseña", "Contraseña");
            var.Dato = password;
            var.sincronizar();

            this.ejecutarFuncion((byte)CodigoFuncion.Login, enums.TipoValidTrama.LRC);
        }

        /// <summary>
        /// Driver version reported by these four overrides: 1.0.2.0.
        /// </summary>
        public override int major() { return 1; }
        public override int minor() { return 0; }
        public override int build() { return 2; }
        public override int revision() { return 0; }
        #endregion

        #region metodos relativos a la cromatografia
        /// <summary>
        /// True when the summed composition lies within 0.001 of 100; for example 99.9995 passes
        /// and 100.002 fails.
        /// </summary>
        public bool estaNormalizadaCroma(float noNormalizado) { return (noNormalizado >= 99.999f && noNormalizado <= 100.001f); }
        /// <summary>
        /// Sums Dato over every variable in the Cromatografía group, so each must already hold a
        /// float from manejador0x05 or a local edit; unboxing a null Dato throws. Pass the result
        /// to estaNormalizadaCroma to test it.
        /// </summary>
        public override float noNormalizado()
        {
            float noNormalizado = 0.0f;
            Grupo grCroma = this.grupo("Composición de gas", "Cromatografía");

            foreach (VariableSimple var in grCroma.Variables)
            {
                noNormalizado += (float)var.Dato;
            }

            return noNormalizado;
        }
        #endregion

        #region metodos relativos para acceder a las variables especificas del cfi-117
        public override Grupo cromatografia()
        {
            return this.grupo("Composición de gas", "Cromatografía");
        }

        /// <summary>
        /// The getter returns an empty string while the variable is unread. The setter changes only
        /// the local value and does not call sincronizar; the password reaches the device through
        /// function 0x02, which lists Contraseña among its parameters, or through login.
        /// </summary>
        public string Password
        {
            get
            {
                string password = "";
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Contraseña");

                if (var.Dato != null)
                    password = (string)var.Dato;

                return password;
            }
            set
            {
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Contraseña");
                var.Dato = value;
            }
        }

        /// <summary>
        /// Looked up under the same path that manejador0x42 fills and function 0x43 sends, so edits
        /// made through this object are what escribirConfigAlarmas writes.
        /// </summary>
        public ConfigAlarmas ConfiguracionAlarmas { get { return (ConfigAlarmas)this.variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas"); } }

        public VariableSimple PresionAtmosferica { get { return (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica"); } }
        public VariableSimple PresionBase { get { return (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base"); } }
        public VariableSimple TemperaturaBase { get { return (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base"); } }

        public VariableSimple HoraContrato { get { return (VariableSimple)this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"); } }

        public VariableSimple KFactor { get { return (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "K Factor"); } }
        public VariableSimple PresetPulsos { get { return (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos"); } }
        /// <summary>
        /// Passes the stored byte to interpretar; the values registered for this variable in
        /// agregarCalculoSistema are 0x00 and 0xff.
        /// </summary>
        public string TipoTurbina
        {
            get
            {
                VariableSimple var = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Tipo de turbina");
                return var.interpretar(var.Dato);
            }
        }

        /// <summary>
        /// The cast needs manejador0x03 to have run; the value then ends in the space that handler
        /// appends.
        /// </summary>
        public string ID { get { return (string)((VariableSimple)this.variable("Cálculo y Sistema", "ID", "Identificación")).Dato; } }
        #endregion

        #region metodos relativos a la fecha y hora
        /// <summary>
        /// Raw date float as stored by manejador0x0F; reading before that handler has run makes the
        /// unboxing cast throw.
        /// </summary>
        public override float fecha()
        {
            return (float)this.variableSimple("Calendario", "Fecha y hora", "Fecha correctora").Dato;
        }
        /// <summary>
        /// Throws ArgumentException for values Utilidades.esValidaFecha rejects; otherwise only the
        /// local value changes, and escribirFechaHora sends it together with the time.
        /// </summary>
        public override void cambiarFecha(float f)
        {
            if (!Utilidades.esValidaFecha(f)) throw new ArgumentException();
            this.variableSimple("Calendario", "Fecha y hora", "Fecha correctora").Dato = f;
        }
        public override float hora()
        {
            return (float)this.variableSimple("Calendario", "Fecha y hora", "Hora correctora").Dato;
        }
        /// <summary>
        /// Same contract as cambiarFecha, validated with Utilidades.esValidaTiempo and sent by
        /// escribirFechaHora.
        /// </summary>
        public override void cambiarHora(float f)
        {
            if (!Utilidades.esValidaTiempo(f)) throw new ArgumentException();
            this.variableSimple("Calendario", "Fecha y hora", "Hora correctora").Dato = f;
        }
        /// <summary>
        /// Returns 0 until manejador0x03 has stored the version read from the configuration reply.
        /// </summary>
        public override float firmware()
        {
            float version = 0;
            VariableSimple var = (VariableSimple)this.variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware");

            if (var.Dato != null)
            {
                version = ((float)var.Dato);
            }

            return version;
        }
        /// <summary>
        /// Combines the stored date and time floats through Utilidades.convertirFechaHora2DateTime.
        /// When either fails validation it returns the PC clock instead, so the result alone does
        /// not tell a device time from the fallback. Both variables must hold floats for the casts.
        /// </summary>
        public override DateTime fechaHora()
        {
            DateTime dt = DateTime.Now;
            VariableSimple varHora = this.variableSimple("Calendario", "Fecha y hora", "Hora correctora");
            VariableSimple varDia = this.variableSimple("Calendario", "Fecha y hora", "Fecha correctora");

            if (Utilidades.esValidaFecha((float)varDia.Dato) &&
                Utilidades.esValidaTiempo((float)varHora.Dato))
            {
                dt = Utilidades.convertirFechaHora2DateTime((float)varDia.Dato, (float)varHora.Dato);
            }

            return dt;
        }
        #endregion

        #region metodos relativos a los punteros de eventos y alarmas
        /// <summary>
        /// Page pointer last stored by leerEventos, or 0 while unset; ultimaPaginaLeidaDeEventos
        /// reads the same variable without the null check.
        /// </summary>
        public short PaginaEventos
        {
            get
            {
                short pagina = 0;
                VariableSimple var = (VariableSimple)this.variable("Eventos y alarmas", "Internas", "Evento_puntero");
                if (var.Dato != null)
                { pagina = (short)var.Dato; }
                return pagina;
            }
        }
        /// <summary>
        /// Same as PaginaEventos for the alarm pointer, which leerAlarmas stores and function 0x2C
        /// sends.
        /// </summary>
        public short PaginaAlarmas
        {
            get
            {
                short pagina = 0;
                VariableSimple var = (VariableSimple)this.variable("Eventos y alarmas", "Internas", "Alaram_puntero");
                if (var.Dato != null)
                { pagina = (short)var.Dato; }
                return pagina;
            }
        }
        #endregion

        #region metodos relativos al reporte auditable
        protected Reporte ReporteAuditable { get { return this.rpAudit; } }
        /// <summary>
        /// True while a report from reporteAuditable exists and has not reported Terminado; false
        /// before the first report and after it finishes.
        /// </summary>
        public bool HaciendoReporteAuditable
        {
            get
            {
                bool esp = false;

                if (this.ReporteAuditable != null)
                { esp = !this.ReporteAuditable.Terminado; }

                return esp;
            }
        }

        /// <summary>
        /// Starts an audit. Both audit lists are emptied first, so alarm and event pages must be
        /// downloaded after this call and before confeccionarAuditable to appear in the report. The
        /// Reporte is built from the resource template with its four callbacks wired here; the
        /// caller must set r.Salida before rendering, because reporteConfigNuevaLinea writes each
        /// line to it and reporteAuditFin closes it.
        /// </summary>
        public Reporte reporteAuditable()
        {
            //inicializo variables locales de reporte auditable
            this.auditAlarmas.BorrarTodasEntradas();
            this.auditEventos.BorrarTodasEntradas();

            Reporte r = new Reporte(Resources.CFI107_reporteAuditable);
            r.OnComienzo += new ReporteComienzo(this.reporteAuditComienzo);
            r.OnError += new ReporteError(this.reporteAuditError);
            r.OnFinal += new ReporteFin(this.reporteAuditFin);
            r.OnNuevaLinea += new ReporteNuevaLinea(this.reporteConfigNuevaLinea);

            // Kept so HaciendoReporteAuditable can follow this report; a later call replaces it.
            this.rpAudit = r;
            return r;
        }
        /// <summary>
        /// Fills the template section by section. The header and first section are written
        /// unconditionally, the whole configuration block only when the template marks
        /// "configuracion" printable, and each list only when its own section is printable;
        /// r.confeccionar then renders, calling reporteConfigNuevaLinea for each line. All values
        /// come from local variables, so the matching read functions must have run first.
        /// </summary>
        public void confeccionarAuditable(Reporte r)
        {
            this.confeccionarEncabezado(r);
            this.confeccionarPrimeraSeccion(r);

            if (r.esImprimible("configuracion"))
            {
                this.confeccionarRegistroActual(r);
                this.confeccionarHorarios(r);
                this.confeccionarDiarios(r);
                this.confeccionarCalbTemp(r);
                this.confeccionarCalbPress(r);
                this.confeccionarSalidasDigitales(r);
                this.confeccionarAlarmas(r);
                this.confeccionarCromatografia(r);
            }

            if (r.esImprimible("alarmas"))
            {
                this.confeccionarListaAlarmas(r);
            }

            if (r.esImprimible("eventos"))
            {
                this.confeccionarListaEventos(r);
            }

            if (r.esImprimible("historicos_diarios"))
            {
                this.confeccionarHistoricosDiarios(r);
            }

            if (r.esImprimible("historicos_horarios"))
            {
                this.confeccionarHistoricosHorarios(r);
            }

            r.confeccionar();
        }

        /// <summary>
        /// Stamps the PC date and time and the device date, time and firmware. fechaHora is called
        /// twice, so when the device clock is invalid both device fields fall back to the PC clock,
        /// taken at two slightly different moments.
        /// </summary>
        private void confeccionarEncabezado(Reporte r)
        {
            r.cambiarValorVariable("pc_fecha", String.Format("{0:dd/MM/yyyy}", DateTime.Now));
            r.cambiarValorVariable("pc_hora", String.Format("{0:HH:mm:ss}", DateTime.Now));
            r.cambiarValorVariable("ucv_fecha", String.Format("{0:dd/MM/yyyy}", this.fechaHora()));
            r.cambiarValorVariable("ucv_hora", String.Format("{0:HH:mm:ss}", this.fechaHora()));
            r.cambiarValorVariable("ucv_firmware", this.firmware());
        }
        /// <summary>
        /// Contract hour is formatted as two digits plus ":00", for example 6 becomes "06:00".
        /// TipoTurbina and ID are read through their properties, so the configuration reply must
        /// have been decoded before this runs.
        /// </summary>
        private void confeccionarPrimeraSeccion(Reporte r)
        {
            r.cambiarValorVariable("pres_atmos", this.PresionAtmosferica.Dato);
            r.cambiarValorVariable("pres_atmos_u", this.PresionAtmosferica.Unidad);
            r.cambiarValorVariable("pres_base", this.PresionBase.Dato);
            r.cambiarValorVariable("pres_base_u", this.PresionBase.Unidad);
            r.cambiarValorVariable("temp_base", this.TemperaturaBase.Dato);
            r.cambiarValorVariable("temp_base_u", this.TemperaturaBase.Unidad);
            r.cambiarValorVariable("hcontrato", String.Format("{0:00}", this.HoraContrato.Dato) + ":00");
            r.cambiarValorVariable("kf", this.KFactor.Dato);
            r.cambiarValorVariable("kf_u", this.KFactor.Unidad);
            r.cambiarValorVariable("preset_pulso", this.PresetPulsos.Dato);
            r.cambiarValorVariable("preset_pulso_u", this.PresetPulsos.Unidad);
            r.cambiarValorVariable("tipo_turbina", this.TipoTurbina);
            r.cambiarValorVariable("fecha", String.Format("{0:dd/MM/yyyy}", this.fechaHora()));
            r.cambiarValorVariable("hora", String.Format("{0:HH:mm:ss}", this.fechaHora()));
            r.cambiarValorVariable("id", this.ID);
        }

        /// <summary>
        /// Each instantaneous value is passed to Utilidades.round with the Presicion set in
        /// agregarActuales, for example 6 decimals for Fpv and 1 for the flows. Fpv and SpGr have
        /// no unit key in the template.
        /// </summary>
        private void confeccionarRegistroActual(Reporte r)
        {
            VariableSimple var = (VariableSimple)this.variable("Actuales", "Instantáneos", "Presión");
            r.cambiarValorVariable("actual_presion", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_presion_u", var.Unidad);

            var = (VariableSimple)this.variable("Actuales", "Instantáneos", "Temperatura");
            r.cambiarValorVariable("actual_temp", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_temp_u", var.Unidad);

            var = (VariableSimple)this.variable("Actuales", "Instantáneos", "Caudal corregido");
            r.cambiarValorVariable("actual_corregido", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_corregido_u", var.Unidad);

            var = (VariableSimple)this.variable("Actuales", "Instantáneos", "Caudal sin corregir");
            r.cambiarValorVariable("actual_sincorregido", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_sincorregido_u", var.Unidad);

            var = (VariableSimple)this.variable("Actuales", "Instantáneos", "Fpv");
            r.cambiarValorVariable("actual_fpv", Utilidades.round((float)var.Dato, (int)var.Presicion));

            var = (VariableSimple)this.variable("Actuales", "Instantáneos", "HeatVal");
            r.cambiarValorVariable("actual_heatval", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_heatval_u", var.Unidad);

            var = (VariableSimple)this.variable("Actuales", "Instantáneos", "SpGr");
            r.cambiarValorVariable("actual_spgr", Utilidades.round((float)var.Dato, (int)var.Presicion));

            var = (VariableSimple)this.variable("Actuales", "Instantáneos", "Vol. proyectado");
            r.cambiarValorVariable("actual_vol_corregido_proyect", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_vol_corregido_proyect_u", var.Unidad);
        }
        /// <summary>
        /// The hourly accumulated volumes come from the same reply as the instantaneous values,
        /// function 0x06.
        /// </summary>
        private void confeccionarHorarios(Reporte r)
        {
            VariableSimple var = (VariableSimple)this.variable("Actuales", "Acumulado Horario", "Vol. corregido acumulado");
            r.cambiarValorVariable("horario_vstd", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("horario_vstd_u", var.Unidad);

            var = (VariableSimple)this.variable("Actuales", "Acumulado Horario", "Vol. s/corregir acumulado");
            r.cambiarValorVariable("horario_vscorregir", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("horario_vscorregir_u", var.Unidad);
        }
        /// <summary>
        /// The daily accumulated volumes also come from function 0x06, decoded after the bytes that
        /// manejador0x06 skips.
        /// </summary>
        private void confeccionarDiarios(Reporte r)
        {
            VariableSimple var = (VariableSimple)this.variable("Actuales", "Acumulado Diario", "Vol. corregido acumulado");
            r.cambiarValorVariable("diario_vstd", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("diario_vstd_u", var.Unidad);

            var = (VariableSimple)this.variable("Actuales", "Acumulado Diario", "Vol. s/corregir acumulado");
            r.cambiarValorVariable("diario_vscorregir", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("diario_vscorregir_u", var.Unidad);
        }
        /// <summary>
        /// Writes five calibration points, so the Calibracion must hold at least five entries,
        /// which manejador0x11 adds after clearing the list. Values use width 5 with two decimals,
        /// for example 3.14159 becomes " 3.14", and ADC counts print with no decimals.
        /// </summary>
        private void confeccionarCalbTemp(Reporte r)
        {
            Calibracion calb = this.CalibracionTemperatura;
            r.cambiarValorVariable("actual_temp_1", String.Format("{0,5:0.00}", calb.valor(0)));
            r.cambiarValorVariable("actual_temp_1_u", calb.unidad(0));
            r.cambiarValorVariable("actual_temp_1_adc", String.Format("{0,5:0}", calb.adc(0)));
            r.cambiarValorVariable("actual_temp_2", String.Format("{0,5:0.00}", calb.valor(1)));
            r.cambiarValorVariable("actual_temp_2_u", calb.unidad(1));
            r.cambiarValorVariable("actual_temp_2_adc", String.Format("{0,5:0}", calb.adc(1)));
            r.cambiarValorVariable("actual_temp_3", String.Format("{0,5:0.00}", calb.valor(2)));
            r.cambiarValorVariable("actual_temp_3_u", calb.unidad(2));
            r.cambiarValorVariable("actual_temp_3_adc", String.Format("{0,5:0}", calb.adc(2)));
            r.cambiarValorVariable("actual_temp_4", String.Format("{0,5:0.00}", calb.valor(3)));
            r.cambiarValorVariable("actual_temp_4_u", calb.unidad(3));
            r.cambiarValorVariable("actual_temp_4_adc", String.Format("{0,5:0}", calb.adc(3)));
            r.cambiarValorVariable("actual_temp_5", String.Format("{0,5:0.00}", calb.valor(4)));
            r.cambiarValorVariable("actual_temp_5_u", calb.unidad(4));
            r.cambiarValorVariable("actual_temp_5_adc", String.Format("{0,5:0}", calb.adc(4)));
        }
        /// <summary>
        /// Same layout as the temperature block, for the five pressure points that manejador0x13
        /// fills.
        /// </summary>
        private void confeccionarCalbPress(Reporte r)
        {
            Calibracion calb = this.CalibracionPresion;
            r.cambiarValorVariable("actual_pres_1", String.Format("{0,5:0.00}", calb.valor(0)));
            r.cambiarValorVariable("actual_pres_1_u", calb.unidad(0));
            r.cambiarValorVariable("actual_pres_1_adc", String.Format("{0,5:0}", calb.adc(0)));
            r.cambiarValorVariable("actual_pres_2", String.Format("{0,5:0.00}", calb.valor(1)));
            r.cambiarValorVariable("actual_pres_2_u", calb.unidad(1));
            r.cambiarValorVariable("actual_pres_2_adc", String.Format("{0,5:0}", calb.adc(1)));
            r.cambiarValorVariable("actual_pres_3", String.Format("{0,5:0.00}", calb.valor(2)));
            r.cambiarValorVariable("actual_pres_3_u", calb.unidad(2));
            r.cambiarValorVariable("actual_pres_3_adc", String.Format("{0,5:0}", calb.adc(2)));
            r.cambiarValorVariable("actual_pres_4", String.Format("{0,5:0.00}", calb.valor(3)));
            r.cambiarValorVariable("actual_pres_4_u", calb.unidad(3));
            r.cambiarValorVariable("actual_pres_4_adc", String.Format("{0,5:0}", calb.adc(3)));
            r.cambiarValorVariable("actual_pres_5", String.Format("{0,5:0.00}", calb.valor(4)));
            r.cambiarValorVariable("actual_pres_5_u", calb.unidad(4));
            r.cambiarValorVariable("actual_pres_5_adc", String.Format("{0,5:0}", calb.adc(4)));
        }
        /// <summary>
        /// Values use width 9 with two decimals. For the unit strings the numeric format is ignored
        /// because strings are not formattable, so only the right-alignment to 9 characters
        /// applies, for example "m³" gets seven leading spaces. Only the corrected output writes
        /// unit keys.
        /// </summary>
        private void confeccionarSalidasDigitales(Reporte r)
        {
            VariableSimple var = this.variableSimple("Salidas Digitales", "Corregido", "Volumen");
            VariableSimple dur = this.variableSimple("Salidas Digitales", "Corregido", "Duración");

            r.cambiarValorVariable("sd_corregir", String.Format("{0,9:0.00}", var.Dato));
            r.cambiarValorVariable("sd_unidad_caudal", String.Format("{0,9:0.00}", var.Unidad));
            r.cambiarValorVariable("sd_dur", String.Format("{0,9:0.00}", dur.Dato));
            r.cambiarValorVariable("sd_unidad_dur", String.Format("{0,9:0.00}", dur.Unidad));

            var = this.variableSimple("Salidas Digitales", "No corregido", "Volumen");
            dur = this.variableSimple("Salidas Digitales", "No corregido", "Duración");

            r.cambiarValorVariable("sd_scorregir", String.Format("{0,9:0.00}", var.Dato));
            r.cambiarValorVariable("sd_sdur", String.Format("{0,9:0.00}", dur.Dato));
        }
        /// <summary>
        /// Writes six alarm rows by index 0 to 5, in the order manejador0x42 adds them. Names are
        /// fixed to 15 characters and status texts to 37 through Utilidades.fixedLength so the
        /// template columns line up, and minimum and maximum are right-aligned to width 8, for
        /// example 12.5 becomes "   12.50".
        /// </summary>
        private void confeccionarAlarmas(Reporte r)
        {
            ConfigAlarmas ca = (ConfigAlarmas)this.variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas");

            r.cambiarValorVariable("confa_mag1", Utilidades.fixedLength(ca.magnitud(0), 15));
            r.cambiarValorVariable("confa_mag1_min", String.Format("{0,8:0.00}", ca.minimo(0)));
            r.cambiarValorVariable("confa_mag1_max", String.Format("{0,8:0.00}", ca.maximo(0)));
            r.cambiarValorVariable("confa_mag1_estado", Utilidades.fixedLength(ca.estado(0), 37));
            r.cambiarValorVariable("confa_mag1_u", ca.unidad(0));

            r.cambiarValorVariable("confa_mag2", Utilidades.fixedLength(ca.magnitud(1), 15));
            r.cambiarValorVariable("confa_mag2_min", String.Format("{0,8:0.00}", ca.minimo(1)));
            r.cambiarValorVariable("confa_mag2_max", String.Format("{0,8:0.00}", ca.maximo(1)));
            r.cambiarValorVariable("confa_mag2_estado", Utilidades.fixedLength(ca.estado(1), 37));
            r.cambiarValorVariable("confa_mag2_u", ca.unidad(1));

            r.cambiarValorVariable("confa_mag3", Utilidades.fixedLength(ca.magnitud(2), 15));
            r.cambiarValorVariable("confa_mag3_min", String.Format("{0,8:0.00}", ca.minimo(2)));
            r.cambiarValorVariable("confa_mag3_max", String.Format("{0,8:0.00}", ca.maximo(2)));
            r.cambiarValorVariable("confa_mag3_estado", Utilidades.fixedLength(ca.estado(2), 37));
            r.cambiarValorVariable("confa_mag3_u", ca.unidad(2));

            r.cambiarValorVariable("confa_mag4", Utilidades.fixedLength(ca.magnitud(3), 15));
            r.cambiarValorVariable("confa_mag4_min", String.Format("{0,8:0.00}", ca.minimo(3)));
            r.cambiarValorVariable("confa_mag4_max", String.Format("{0,8:0.00}", ca.maximo(3)));
            r.cambiarValorVariable("confa_mag4_estado", Utilidades.fixedLength(ca.estado(3), 37));
            r.cambiarValorVariable("confa_mag4_u", ca.unidad(3));

            r.cambiarValorVariable("confa_mag5", Utilidades.fixedLength(ca.magnitud(4), 15));
            r.cambiarValorVariable("confa_mag5_min", String.Format("{0,8:0.00}", ca.minimo(4)));
            r.cambiarValorVariable("confa_mag5_max", String.Format("{0,8:0.00}", ca.maximo(4)));
            r.cambiarValorVariable("confa_mag5_estado", Utilidades.fixedLength(ca.estado(4), 37));
            r.cambiarValorVariable("confa_mag5_u", ca.unidad(4));

            r.cambiarValorVariable("confa_mag6", Utilidades.fixedLength(ca.magnitud(5), 15));
            r.cambiarValorVariable("confa_mag6_min", String.Format("{0,8:0.00}", ca.minimo(5)));
            r.cambiarValorVariable("confa_mag6_max", String.Format("{0,8:0.00}", ca.maximo(5)));
            r.cambiarValorVariable("confa_mag6_estado", Utilidades.fixedLength(ca.estado(5), 37));
            r.cambiarValorVariable("confa_mag6_u", ca.unidad(5));
        }
        /// <summary>
        /// Emits a header row of column names each followed by ";", for example "Fecha y
        /// Hora;Descripción;", then one row per collected alarm. Rows whose date manejador0x2C
        /// stored as null are skipped. Alarm rows end without a separator, unlike the event rows
        /// below.
        /// </summary>
        private void confeccionarListaAlarmas(Reporte r)
        {
            string separador = ";";
            string entrada = "";
            foreach (string s in this.auditAlarmas.Columnas)
            {
                entrada = entrada + s + separador;
            }
            r.agregarValor("ALARMAS_ITEM", entrada);

            foreach (object[] campos in this.auditAlarmas.Items)
            {
                entrada = "";
                if (campos[0] != null)
                {
                    DateTime fecha = (DateTime)campos[0];
                    entrada = fecha.ToShortDateString() + " " + fecha.ToLongTimeString();
                    entrada += separador + campos[1];
                    r.agregarValor("ALARMAS_ITEM", entrada);
                }
            }
        }
        /// <summary>
        /// Header row as for alarms, then five fields per event, each followed by ";". Fields 2 and
        /// 3 may be floats or, for turbine-type changes, the labels manejador0x29 put in their
        /// place; ToString prints either.
        /// </summary>
        private void confeccionarListaEventos(Reporte r)
        {
            string separador = ";";
            string entrada = "";
            foreach (string s in this.auditEventos.Columnas)
            {
                entrada = entrada + s + separador;
            }
            r.agregarValor("EVENTOS_ITEM", entrada);

            foreach (object[] campos in this.auditEventos.Items)
            {
                entrada = "";
                if (campos[0] != null)
                {
                    DateTime fecha = (DateTime)campos[0];
                    string sfecha = fecha.ToShortDateString() + " " + fecha.ToLongTimeString();
                    entrada += sfecha + separador;
                    entrada += campos[1].ToString() + separador;
                    entrada += campos[2].ToString() + separador;
                    entrada += campos[3].ToString() + separador;
                    entrada += campos[4].ToString() + separador;
                    r.agregarValor("EVENTOS_ITEM", entrada);
                }
            }
        }
        /// <summary>
        /// Rows are skipped when column 1, the date from tomarEntradaHistorico, is null. Each row
        /// reads ten fields; the download handlers add only entries whose field count equals the
        /// list's column count, which agregarHistoricos sets to ten.
        /// </summary>
        private void confeccionarHistoricosDiarios(Reporte r)
        {
            string separador = ";";
            string entrada = "";
            foreach (string s in this.HistoricoDiarios.Columnas)
            {
                entrada = entrada + s + separador;
            }
            r.agregarValor("HISTORICOSDIARIOS_ITEMS", entrada);

            foreach (object[] campos in this.HistoricoDiarios.Items)
            {
                entrada = "";
                if (campos[1] != null)
                {
                    entrada += campos[0].ToString() + separador;
                    entrada += campos[1].ToString() + separador;
                    entrada += campos[2].ToString() + separador;
                    entrada += campos[3].ToString() + separador;
                    entrada += campos[4].ToString() + separador;
                    entrada += campos[5].ToString() + separador;
                    entrada += campos[6].ToString() + separador;
                    entrada += campos[7].ToString() + separador;
                    entrada += campos[8].ToString() + separador;
                    entrada += campos[9].ToString() + separador;
                    r.agregarValor("HISTORICOSDIARIOS_ITEMS", entrada);
                }
            }
        }
        /// <summary>
        /// Same layout and null-date rule as the daily block, over the hourly list.
        /// </summary>
        private void confeccionarHistoricosHorarios(Reporte r)
        {
            string separador = ";";
            string entrada = "";
            foreach (string s in this.HistoricoHorarios.Columnas)
            {
                entrada = entrada + s + separador;
            }
            r.agregarValor("HISTORICOSHORARIOS_ITEMS", entrada);

            foreach (object[] campos in this.HistoricoHorarios.Items)
            {
                entrada = "";
                if (campos[1] != null)
                {
                    entrada += campos[0].ToString() + separador;
                    entrada += campos[1].ToString() + separador;
                    entrada += campos[2].ToString() + separador;
                    entrada += campos[3].ToString() + separador;
                    entrada += campos[4].ToString() + separador;
                    entrada += campos[5].ToString() + separador;
                    entrada += campos[6].ToString() + separador;
                    entrada += campos[7].ToString() + separador;
                    entrada += campos[8].ToString() + separador;
                    entrada += campos[9].ToString() + separador;
                    r.agregarValor("HISTORICOSHORARIOS_ITEMS", entrada);
                }
            }
        }
        /// <summary>
        /// Each of the 21 components is passed to Utilidades.round with the precision 4 set in
        /// agregarCromatografia, in the same order manejador0x05 decodes them; keys are lowercase
        /// component names.
        /// </summary>
        private void confeccionarCromatografia(Reporte r)
        {
            VariableSimple var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nitrógeno");
            r.cambiarValorVariable("nitrogeno", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("nitrogeno_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO2");
            r.cambiarValorVariable("co2", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("co2_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2S");
            r.cambiarValorVariable("h2s", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("h2s_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2O");
            r.cambiarValorVariable("h2o", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("h2o_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "He");
            r.cambiarValorVariable("he", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("he_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Metano");
            r.cambiarValorVariable("metano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("metano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Etano");
            r.cambiarValorVariable("etano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("etano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Propano");
            r.cambiarValorVariable("propano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("propano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoButano");
            r.cambiarValorVariable("isobutano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("isobutano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Butano");
            r.cambiarValorVariable("nbutano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("nbutano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoPentano");
            r.cambiarValorVariable("isopentano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("isopentano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Pentano");
            r.cambiarValorVariable("npentano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("npentano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Hexano");
            r.cambiarValorVariable("hexano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("hexano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Heptano");
            r.cambiarValorVariable("heptano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("heptano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Octano");
            r.cambiarValorVariable("octano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("octano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nonano");
            r.cambiarValorVariable("nonano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("nonano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Decano");
            r.cambiarValorVariable("decano", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("decano_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "O2");
            r.cambiarValorVariable("o2", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("o2_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO");
            r.cambiarValorVariable("co", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("co_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2");
            r.cambiarValorVariable("h2", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("h2_u", var.Unidad);

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Ar");
            r.cambiarValorVariable("ar", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("ar_u", var.Unidad);
        }
        private void reporteAuditComienzo(Reporte r)
        {
        }
        /// <summary>
        /// Closes and clears the output when rendering ends. Any exception from Close, including
        /// the one thrown when Salida is already null, is swallowed, so this callback never stops
        /// the report.
        /// </summary>
        private void reporteAuditFin(Reporte r)
        {
            try
            {
                r.Salida.Close();
                r.Salida = null;
            }
            catch
            {
            }
        }
        private void reporteAuditError(ReporteCodigoError c, Reporte r)
        {
        }
        /// <summary>
        /// Called once per rendered line; Salida must be open for the whole render, since no check
        /// is made here.
        /// </summary>
        private void reporteConfigNuevaLinea(string linea, Reporte r)
        {
            r.Salida.WriteLine(linea);
        }
        #endregion

        #region metodos para comunicarse con el cfi-117
        /// <summary>
        /// Issues eleven read functions in a fixed order, ending with composition. The valTipo
        /// argument is not used; every call sends LRC frames.
        /// </summary>
        public override void leerTodaConfiguracion( TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.leerConfiguracion();
            this.leerFechaHora();
            this.leerActualesInstantaneos();
            this.leerPuertos();
            this.leerPunterosDeHistoricos();
            this.leerSalidasDigitalesACT();
            this.leerSalidasDigitalesSTD();
            this.leerCalibPresion();
            this.leerCalibTemperatura();
            this.leerConfiguracionAlarmas();
            this.leerCromatografia();
        }

        /// <summary>
        /// Stores the units in base-class fields only; nothing is sent to the device.
        /// </summary>
        public override void asignarUnidadesBasesDeMedidaConfiguradas(Unidad temperatura, Unidad presion, Unidad volumen)
        {
            this.unidadTempBase = temperatura;
            this.unidadPresionBase = presion;
            this.unidadVolumenBase = volumen;
        }

        public override void asignarUnidadesActualesDeMedidaConfiguradas(Unidad temperatura, Unidad presion, Unidad volumen)
        {
            this.unidadTempActual = temperatura;
            this.unidadPresionActual = presion;
            this.unidadVolumenActual = volumen;
        }

        /// <summary>
        /// Sends date and time, port, composition and alarm limits, then both calibrations only
        /// when escribirCalibs is true, then both digital outputs, and the main configuration
        /// (0x02) last. Each write handler syncs its parameter variables only on acknowledgment, so
        /// a rejected write leaves those variables unsynced.
        /// </summary>
        public override void escribirTodaConfiguracion(bool escribirCalibs, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.escribirFechaHora();
            this.escribirPuerto();
            this.escribirCromatografia();
            this.escribirConfigAlarmas();

            if (escribirCalibs)
            {
                this.escribirCalibTemperatura();
                this.escribirCalibPresion();
            }

            this.escribirSalidaDigitalesACT();
            this.escribirSalidaDigitalesSTD();
            this.escribirConfiguracion();
        }

        /// <summary>
        /// Each wrapper here sends one function. Writes of configuration, composition, calibrations
        /// and alarm limits pass TimeOutEscritura; the other functions use the overload without an
        /// explicit timeout.
        /// </summary>
        public void leerConfiguracion()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerConfiguracion, TipoValidTrama.LRC);
        }
        public void escribirConfiguracion()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.EscribirConfiguracion, this.TimeOutEscritura, TipoValidTrama.LRC);
        }
        public void escribirCromatografia()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.EscribirCromatografia, this.TimeOutEscritura, TipoValidTrama.LRC);
        }
        public void leerCromatografia()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerCromatografia, TipoValidTrama.LRC);
        }
        public void leerActualesInstantaneos()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerActualesInstantaneos, TipoValidTrama.LRC);
        }
        public void leerTemperatura()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerTemperatura, TipoValidTrama.LRC);
        }
        public void leerPresion()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerPresion, TipoValidTrama.LRC);
        }
        public void leerFechaHora()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerFechaHoraEquipo, TipoValidTrama.LRC);
        }
        /// <summary>
        /// Sends Hora then Fecha correctora as set by cambiarHora and cambiarFecha; manejador0x0E
        /// syncs both on acknowledgment.
        /// </summary>
        public void escribirFechaHora()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.EscribirFechaHoraEquipo, TipoValidTrama.LRC);
        }
        public void leerPuertos()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerConfigPuerto, TipoValidTrama.LRC);
        }
        /// <summary>
        /// Sends the six port variables in the order manejador0x0D decodes them; changing them may
        /// alter how the device answers later frames.
        /// </summary>
        public void escribirPuerto()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.EscribirConfigPuerto, TipoValidTrama.LRC);
        }
        public void leerSalidasDigitalesSTD()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerConfigSalidaSTD, TipoValidTrama.LRC);
        }
        public void escribirSalidaDigitalesSTD()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.EscribirConfigSalidaSTD, TipoValidTrama.LRC);
        }
        public void leerSalidasDigitalesACT()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerConfigSalidaACT, TipoValidTrama.LRC);
        }
        public void escribirSalidaDigitalesACT()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.EscribirConfigSalidaACT, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Re-reads the page the alarm pointer already holds, or page 0 when it is unset, through
        /// leerAlarmas.
        /// </summary>
        public void refrescarUltimasAlarmas()
        {
            short ultimaPagina = this.PaginaAlarmas;
            this.leerAlarmas(ultimaPagina);
        }
        /// <summary>
        /// Stores the page in the pointer variable that function 0x2C carries as its parameter, so
        /// it travels in the request. manejador0x2C then replaces the Alarmas list with that page's
        /// 12 rows and appends them to the audit list.
        /// </summary>
        public void leerAlarmas(short pagina)
        {
            VariableSimple var = (VariableSimple)this.variable("Eventos y alarmas", "Internas", "Alaram_puntero");
            var.Dato = pagina;

            this.ejecutarFuncion((byte)CodigoFuncion.DescargarAlarmas, TipoValidTrama.LRC);
        }
        public VariableLista Alarmas { get { return this.variable("Eventos y alarmas", "Alarmas", "Alarmas") as VariableLista; } }

        public void refrescarUltimosEventos()
        {
            short ultimaPagina = this.PaginaEventos;
            this.leerEventos(ultimaPagina);
        }
        /// <summary>
        /// Same flow as leerAlarmas for events: the page goes in through the event pointer, and
        /// manejador0x29 replaces the Eventos list and appends to the audit list.
        /// </summary>
        public void leerEventos(short pagina)
        {
            VariableSimple var = (VariableSimple)this.variable("Eventos y alarmas", "Internas", "Evento_puntero");
            var.Dato = pagina;

            this.ejecutarFuncion((byte)CodigoFuncion.DescargarEventos, TipoValidTrama.LRC);
        }
        public VariableLista Eventos { get { return this.variable("Eventos y alarmas", "Eventos", "Eventos") as VariableLista; } }

        /// <summary>
        /// Both this and escribirConfigAlarmas send 0x43 with the ConfigAlarmas list; only
        /// escribirConfigAlarmas passes TimeOutEscritura.
        /// </summary>
        public void enviarConfigAlarmas() { this.ejecutarFuncion((byte)CodigoFuncion.EscribirConfigAlarmas, TipoValidTrama.LRC); }
        public void leerConfiguracionAlarmas() { this.ejecutarFuncion((byte)CodigoFuncion.LeerConfigAlarmas, TipoValidTrama.LRC); }
        public void escribirConfigAlarmas() { this.ejecutarFuncion((byte)CodigoFuncion.EscribirConfigAlarmas, this.TimeOutEscritura, TipoValidTrama.LRC); } 

        /// <summary>
        /// Unlike PaginaEventos and PaginaAlarmas, these cast without a null check, so the pointer
        /// must have been set first. The alarm and event handlers use them to label the page they
        /// decode.
        /// </summary>
        public short ultimaPaginaLeidaDeEventos { get { return (short)((VariableSimple)this.variable("Eventos y alarmas", "Internas", "Evento_puntero")).Dato; } }
        public short ultimaPaginaLeidaDeAlarmas { get { return (short)((VariableSimple)this.variable("Eventos y alarmas", "Internas", "Alaram_puntero")).Dato; } }

        /// <summary>
        /// Lists filled by the historic download handlers and read by the audit report; both are
        /// cleared at the start of each download.
        /// </summary>
        public VariableLista HistoricoDiarios { get { return (VariableLista)this.variable("Históricos", "Diarios", "Diarios"); } }
        public VariableLista HistoricoHorarios { get { return (VariableLista)this.variable("Históricos", "Horarios", "Horarios"); } }

        /// <summary>
        /// Fills Puntero Diario and Puntero Horario through manejador0x09; these values are
        /// separate from the desde and hasta range the download methods take.
        /// </summary>
        public void leerPunterosDeHistoricos()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerPunteroHistoricos, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Downloads daily records desde to hasta inclusive and returns false only when that range
        /// is reversed. Success or cancellation of the download itself is reported through
        /// OnFinDescargaHistorico or OnCancelarDescargaHistorico.
        /// </summary>
        public override bool leerRegistrosHistoricosDiarios(short desde, short hasta)
        {
            bool exito = true;
            // Record count for the inclusive range, for example desde 5 and hasta 9 give 5, and
            // desde equal to hasta gives 1.
            int cant = hasta - desde + 1;
            List<byte> funciones = new List<byte>();
            // With cant 0 or negative no functions are added, yet the list is still cleared, the
            // range stored and an empty sequence executed below; only a negative count changes the
            // return value.
            if (cant < 0)
            { exito = false; }
            else if (cant == 0)
            { }
            else
            {
                byte[] registrosPorFuncion = { 12, 4, 1 };
                byte[] codigosFuncion = { (byte)CodigoFuncion.DescargarDoceRegHistDiario, (byte)CodigoFuncion.DescargarCuatroRegHistDiario, (byte)CodigoFuncion.DescargarRegHistDiario };
                // Each element of dist is used as an index into codigosFuncion, so
                // UCV_117.dividirEntre must return only 0, 1 or 2, choosing the 12-, 4- or
                // 1-record function for each request.
                int[] dist = UCV_117.dividirEntre(cant, registrosPorFuncion);

                for (int i = 0; i < dist.Length; i++) { funciones.Add(codigosFuncion[dist[i]]); }
            }

            // Cleared and the counters set before the sequence starts, because each handler
            // numbers its records from regHistoricoDiarioUltimo and the download functions send
            // that counter to select the first record requested.
            this.HistoricoDiarios.BorrarTodasEntradas();
            this.regHistoricoDiarioDesde = desde;
            this.regHistoricoDiarioHasta = hasta;
            this.regHistoricoDiarioUltimo = desde;

            this.secDescargar = new Secuencia(funciones.ToArray(), this);
            // Adds the delegates subscribed to ProgresHistDiario at this moment; handlers attached
            // later are not passed on to this sequence.
            this.secDescargar.InfoProgreso += ProgresHistDiario;
            // InicioDescarga, FinDescarga and DescargaCancelada forward to this class's events,
            // and the last two also clear secDescargar.
            this.secDescargar.EnInicio += new Secuencia.Iniciada(this.InicioDescarga);
            this.secDescargar.EnFinal += new Secuencia.Finalizada(this.FinDescarga);
            this.secDescargar.EnCancelada += new Secuencia.Cancelada(this.DescargaCancelada);

            this.secDescargar.Ejecutar(TipoValidTrama.LRC);

            return exito;
        }

        /// <summary>
        /// Same flow as the daily download, with the hourly function codes, counter variables and
        /// ProgresHistHorario. Both downloads share secDescargar, so starting one while the other
        /// runs replaces the reference to the first.
        /// </summary>
        public override bool leerRegistrosHistoricosHorarios(short desde, short hasta)
        {
            bool exito = true;
            int cant = hasta - desde + 1;
            List<byte> funciones = new List<byte>();
            if (cant < 0)
            { exito = false; }
            else if (cant == 0)
            { }
            else
            {
                byte[] registrosPorFuncion = { 12, 4, 1 };
                byte[] codigosFuncion = { (byte)CodigoFuncion.DescargarDoceRegHistHorario, (byte)CodigoFuncion.DescargarCuatroRegHistHorario, (byte)CodigoFuncion.DescargarRegHistHorario };
                int[] dist = UCV_117.dividirEntre(cant, registrosPorFuncion);

                for (int i = 0; i < dist.Length; i++) { funciones.Add(codigosFuncion[dist[i]]); }
            }

            this.HistoricoHorarios.BorrarTodasEntradas();
            this.regHistoricoHorarioDesde = desde;
            this.regHistoricoHorarioHasta = hasta;
            this.regHistoricoHorarioUltimo = desde;

            this.secDescargar = new Secuencia(funciones.ToArray(), this);
            this.secDescargar.InfoProgreso += ProgresHistHorario;
            this.secDescargar.EnInicio += new Secuencia.Iniciada(this.InicioDescarga);
            this.secDescargar.EnFinal += new Secuencia.Finalizada(this.FinDescarga);
            this.secDescargar.EnCancelada += new Secuencia.Cancelada(this.DescargaCancelada);

            this.secDescargar.Ejecutar(TipoValidTrama.LRC);

            return exito;
        }

        /// <summary>
        /// Does nothing when no sequence is referenced; on cancellation DescargaCancelada clears
        /// the field and raises OnCancelarDescargaHistorico.
        /// </summary>
        public override void cancelarDescargaHistorico()
        {
            if(this.secDescargar != null)
            {
               this.secDescargar.Cancelar();
            }
        }

        /// <summary>
        /// True only while a sequence is referenced and reports estaEjecutando. Each call also
        /// writes the thread and time to the console, whether or not a sequence exists.
        /// </summary>
        public override bool estoyDescargandoHistoricos()
        {
            bool ret = false;
            if (this.secDescargar != null) 
            {
                ret = this.secDescargar.estaEjecutando;
                if (ret == true)
                {
                    Console.WriteLine(Thread.CurrentThread.ToString() + " - " + DateTime.Now.ToString() + " - sec ejecutando");
                }
            }
            else
            {
                Console.WriteLine(Thread.CurrentThread.ToString() + " - " + DateTime.Now.ToString() + " - sec nula");
            }

            return ret;
        }

        /// <summary>
        /// These six properties keep the requested range and the next record number in internal
        /// variables. The Ultimo pair is the parameter of the download functions, so its value at
        /// send time selects the first record the device returns; getters return 0 while unset.
        /// </summary>
        public short regHistoricoDiarioDesde
        {
            get
            {
                short reg = 0;
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_desde");
                if (var.Dato != null)
                    reg = (short)var.Dato;
                return reg;
            }
            set
            {
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_desde");
                var.Dato = value;
            }
        }

        public short regHistoricoDiarioHasta
        {
            get
            {
                short reg = 0;
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_hasta");
                if (var.Dato != null)
                    reg = (short)var.Dato;
                return reg;
            }
            set
            {
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_hasta");
                var.Dato = value;
            }
        }

        public short regHistoricoDiarioUltimo
        {
            get
            {
                short reg = 0;
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_ultimo");
                if (var.Dato != null)
                    reg = (short)var.Dato;
                return reg;
            }
            set
            {
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_ultimo");
                var.Dato = value;
            }
        }

        public short regHistoricoHorarioDesde
        {
            get 
            {
                short reg = 0;
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_desde");
                if (var.Dato != null)
                    reg = (short)var.Dato;
                return reg;
            }
            set
            {
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_desde");
                var.Dato = value;
            }
        }

        public short regHistoricoHorarioHasta
        {
            get
            {
                short reg = 0;
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_hasta");
                if (var.Dato != null)
                    reg = (short)var.Dato;
                return reg;
            }
            set
            {
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_hasta");
                var.Dato = value;
            }
        }

        public short regHistoricoHorarioUltimo
        {
            get
            {
                short reg = 0;
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_ultimo");
                if (var.Dato != null)
                    reg = (short)var.Dato;
                return reg;
            }
            set
            {
                VariableSimple var = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_ultimo");
                var.Dato = value;
            }
        }

        /// <summary>
        /// Reading fills the Calibración Temperatura object through manejador0x11; writing sends
        /// that same object and syncs it on acknowledgment.
        /// </summary>
        public void leerCalibTemperatura()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerCalibracionTemperatura, TipoValidTrama.LRC);
        }
        public void escribirCalibTemperatura()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.EscribirCalibTemperatura, this.TimeOutEscritura, TipoValidTrama.LRC);
        }
        /// <summary>
        /// Freeze and unfreeze commands; TemperaturaCongelada changes only when the reply is
        /// acknowledged.
        /// </summary>
        public void congelarTemperatura()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.CongelarTemperatura, TipoValidTrama.LRC);
        }
        public void descongelarTemperatura()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.DescongelarTemperatura, TipoValidTrama.LRC);
        }
        public bool TemperaturaCongelada { get { return this.temperaturaCongelada; } }
        public Calibracion CalibracionTemperatura
        {
            get
            {
                return (Calibracion)this.variable("Calibración", "Calibración Temperatura", "Calibración Temperatura");
            }
        }
        /// <summary>
        /// Filled as a ushort by manejador0x07, together with TemperaturaValor; the casts need
        /// leerTemperatura to have run first.
        /// </summary>
        public ushort TemperaturaAD
        {
            get
            {
                return (ushort)((VariableSimple)this.variable("Actuales", "Instant", "Temp_Inst_AD")).Dato;
            }
        }
        public float TemperaturaValor
        {
            get
            {
                return (float)((VariableSimple)this.variable("Actuales", "Instant", "Temp_Inst_Valor")).Dato;
            }
        }

        /// <summary>
        /// Reading fills Calibración Presión through manejador0x13; writing sends that object and
        /// syncs it on acknowledgment.
        /// </summary>
        public void leerCalibPresion()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.LeerCalibracionPresion, TipoValidTrama.LRC);
        }
        public void escribirCalibPresion()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.EscribirCalibPresion, this.TimeOutEscritura, TipoValidTrama.LRC);
        }
        /// <summary>
        /// Freeze and unfreeze commands; PresionCongelada changes only when the reply is
        /// acknowledged.
        /// </summary>
        public void congelarPresion()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.CongelarPresion, TipoValidTrama.LRC);
        }
        public void descongelarPresion()
        {
            this.ejecutarFuncion((byte)CodigoFuncion.DescongelarPresion, TipoValidTrama.LRC);
        }
        public bool PresionCongelada { get { return this.presionCongelada; } }
        public Calibracion CalibracionPresion
        {
            get
            {
                return (Calibracion)this.variable("Calibración", "Calibración Presión", "Calibración Presión");
            }
        }
        /// <summary>
        /// Filled as a ushort by manejador0x08, together with PresionValor; the casts need
        /// leerPresion to have run first.
        /// </summary>
        public ushort PresionAD
        {
            get
            {
                return (ushort)((VariableSimple)this.variable("Actuales", "Instant", "Pres_Inst_AD")).Dato;
            }
        }
        public float PresionValor
        {
            get
            {
                return (float)((VariableSimple)this.variable("Actuales", "Instant", "Pres_Inst_Valor")).Dato;
            }
        }
        #endregion

        #region metodos relativos a la inicializacion del modelo
        /// <summary>
        /// Builds the whole variable tree; agregarFunciones and asignarDescargaEnviarAGrupos look
        /// up every path they use among the variables and groups created here.
        /// </summary>
        protected override void agregarVariables()
        {
            this.agregarCalculoSistema();
            this.agregarFechaHora();
            this.agregarActuales();
            this.agregarCalibracion();
            this.agregarPuertos();
            this.agregarHistoricos();
            this.agregarAlarmasEventos();
            this.agregarSalidasDigitales();
            this.agregarCromatografia();
        }
        
        /// <summary>
        /// For each code, crearFuncion receives the code, a number and, for write functions, the
        /// variables to send, and agregarManejadorFuncion binds the reply handler. Read functions
        /// carry no variables, except the historic, alarm and event downloads, which carry the
        /// counter or page pointer that selects what comes back.
        /// </summary>
        protected override void agregarFunciones()
        {
            this.agregarFuncionDeLogin();

            // 0x03 obtener configuracion
            Funcion f = this.crearFuncion((byte)CodigoFuncion.LeerConfiguracion, 63);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerConfiguracion, new FuncionHandler(this.manejador0x03));

            // 0x02 guardar configuracion
            f = this.crearFuncion((byte)CodigoFuncion.EscribirConfiguracion, 3, this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base"),
                this.variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base"),
                this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"),
                this.variable("Cálculo y Sistema", "Medidor", "K Factor"),
                this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos"),
                this.variable("Cálculo y Sistema", "Contraseña", "Contraseña"),
                this.variable("Cálculo y Sistema", "ID", "Identificación"),
                this.variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware"),
                this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica"),
                this.variable("Cálculo y Sistema", "Medidor", "Tipo de turbina"));

            // The ten parameters are listed in the same order manejador0x03 decodes the
            // configuration, from Presión Base to Tipo de turbina; manejador0x02 syncs all ten on
            // acknowledgment.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirConfiguracion, new FuncionHandler(this.manejador0x02));

            // 0x0f leer fecha y hora de equipo
            f = this.crearFuncion((byte)CodigoFuncion.LeerFechaHoraEquipo, 10);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerFechaHoraEquipo, new FuncionHandler(this.manejador0x0F));

            // 0x0e escribir fecha y hora a equipo
            f = this.crearFuncion((byte)CodigoFuncion.EscribirFechaHoraEquipo, 3,
                this.variable("Calendario", "Fecha y hora", "Hora correctora"),
                this.variable("Calendario", "Fecha y hora", "Fecha correctora"));

            // Hora before Fecha, the same order manejador0x0F decodes them.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirFechaHoraEquipo, new FuncionHandler(this.manejador0x0E));

            // 0x06 leer de modbus actuales/instantaneos
            f = this.crearFuncion((byte)CodigoFuncion.LeerActualesInstantaneos, 54);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerActualesInstantaneos, new FuncionHandler(this.manejador0x06));

            // 0x0d leer configuracion de puerto
            f = this.crearFuncion((byte)CodigoFuncion.LeerConfigPuerto, 8);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerConfigPuerto, new FuncionHandler(this.manejador0x0D));

            // 0x0c escribir configuracion de puerto
            f = this.crearFuncion((byte)CodigoFuncion.EscribirConfigPuerto, 3, this.variable("Puertos", "Puerto Esclavo", "Dirección Modbus"),
                this.variable("Puertos", "Puerto Esclavo", "Velocidad"),
                this.variable("Puertos", "Puerto Esclavo", "Paridad"),
                this.variable("Puertos", "Puerto Esclavo", "Bits de datos"),
                this.variable("Puertos", "Puerto Esclavo", "Bit de stop"),
                this.variable("Puertos", "Puerto Esclavo", "Activo"));

            // The six port variables in the same order manejador0x0D reads them from the reply.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirConfigPuerto, new FuncionHandler(this.manejador0x0C));

            // 0x09 leer punteros
            f = this.crearFuncion((byte)CodigoFuncion.LeerPunteroHistoricos, 6);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerPunteroHistoricos, new FuncionHandler(this.manejador0x09));

            // 0x0a un registro de historico diario
            f = this.crearFuncion((byte)CodigoFuncion.DescargarRegHistDiario, 42, this.variable("Históricos", "Internas", "Diarios_registro_ultimo"));

            // Each historic download carries the shared Ultimo counter as its parameter; the
            // handlers advance it by 1, 4 or 12 so the next function in a sequence requests the
            // following records.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescargarRegHistDiario, new FuncionHandler(this.manejador0x0A));

            // 0x2A 4 registros de historico diario
            f = this.crearFuncion((byte)CodigoFuncion.DescargarCuatroRegHistDiario, 162, this.variable("Históricos", "Internas", "Diarios_registro_ultimo"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescargarCuatroRegHistDiario, new FuncionHandler(this.manejador0x2A));

            // 0x4A 12 registros de historico diario
            f = this.crearFuncion((byte)CodigoFuncion.DescargarDoceRegHistDiario, 482, this.variable("Históricos", "Internas", "Diarios_registro_ultimo"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescargarDoceRegHistDiario, new FuncionHandler(this.manejador0x4A));

            // 0x0b un registro de historico horario
            f = this.crearFuncion((byte)CodigoFuncion.DescargarRegHistHorario, 42, this.variable("Históricos", "Internas", "Horarios_registro_ultimo"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescargarRegHistHorario, new FuncionHandler(this.manejador0x0B));

            // 0x2b 4 registros de historico horario
            f = this.crearFuncion((byte)CodigoFuncion.DescargarCuatroRegHistHorario, 162, this.variable("Históricos", "Internas", "Horarios_registro_ultimo"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescargarCuatroRegHistHorario, new FuncionHandler(this.manejador0x2B));

            // 0x4b 12 registros de historico horario
            f = this.crearFuncion((byte)CodigoFuncion.DescargarDoceRegHistHorario, 482, this.variable("Históricos", "Internas", "Horarios_registro_ultimo"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescargarDoceRegHistHorario, new FuncionHandler(this.manejador0x4B));

            // 0x2c descargar 12 alarmas
            f = this.crearFuncion((byte)CodigoFuncion.DescargarAlarmas, 218, this.variable("Eventos y alarmas", "Internas", "Alaram_puntero"));

            // Alarm and event downloads carry their page pointer, which leerAlarmas and
            // leerEventos set just before sending.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescargarAlarmas, new FuncionHandler(this.manejador0x2C));

            // 0x29 descargar 12 eventos
            f = this.crearFuncion((byte)CodigoFuncion.DescargarEventos, 218, this.variable("Eventos y alarmas", "Internas", "Evento_puntero"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescargarEventos, new FuncionHandler(this.manejador0x29));

            // 0x42 leer configuracion de alarmas
            f = this.crearFuncion((byte)CodigoFuncion.LeerConfigAlarmas, 56);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerConfigAlarmas, new FuncionHandler(this.manejador0x42));

            // 0x43 escribir configuracion de alarmas
            f = this.crearFuncion((byte)CodigoFuncion.EscribirConfigAlarmas, 3, this.variable("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas"));

            // Sends the whole ConfigAlarmas list; manejador0x43 syncs it on acknowledgment.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirConfigAlarmas, new FuncionHandler(this.manejador0x43));

            // 0x30 leer config de salidas sdt
            f = this.crearFuncion((byte)CodigoFuncion.LeerConfigSalidaSTD, 8);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerConfigSalidaSTD, new FuncionHandler(this.manejador0x30));

            // 0x36 escribir config de salidas sdt
            f = this.crearFuncion((byte)CodigoFuncion.EscribirConfigSalidaSTD, 3, this.variable("Salidas Digitales", "Corregido", "Volumen"),
                this.variable("Salidas Digitales", "Corregido", "Duración"));

            // Each digital-output write carries the volume and duration of one output, the two
            // values its read handler decodes.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirConfigSalidaSTD, new FuncionHandler(this.manejador0x36));

            // 0x31 leer config de salidas acd
            f = this.crearFuncion((byte)CodigoFuncion.LeerConfigSalidaACT, 8);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerConfigSalidaACT, new FuncionHandler(this.manejador0x31));

            // 0x37 escribir config de salidas acd
            f = this.crearFuncion((byte)CodigoFuncion.EscribirConfigSalidaACT, 3, this.variable("Salidas Digitales", "No corregido", "Volumen"),
                this.variable("Salidas Digitales", "No corregido", "Duración"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirConfigSalidaACT, new FuncionHandler(this.manejador0x37));

            // 0x04 configurar cromatografia 
            f = this.crearFuncion((byte)CodigoFuncion.EscribirCromatografia, 3, this.variable("Composición de gas", "Cromatografía", "Nitrógeno"),
                this.variable("Composición de gas", "Cromatografía", "CO2"),
                this.variable("Composición de gas", "Cromatografía", "H2S"),
                this.variable("Composición de gas", "Cromatografía", "H2O"),
                this.variable("Composición de gas", "Cromatografía", "He"),
                this.variable("Composición de gas", "Cromatografía", "Metano"),
                this.variable("Composición de gas", "Cromatografía", "Etano"),
                this.variable("Composición de gas", "Cromatografía", "Propano"),
                this.variable("Composición de gas", "Cromatografía", "IsoButano"),
                this.variable("Composición de gas", "Cromatografía", "n-Butano"),
                this.variable("Composición de gas", "Cromatografía", "IsoPentano"),
                this.variable("Composición de gas", "Cromatografía", "n-Pentano"),
                this.variable("Composición de gas", "Cromatografía", "Hexano"),
                this.variable("Composición de gas", "Cromatografía", "Heptano"),
                this.variable("Composición de gas", "Cromatografía", "Octano"),
                this.variable("Composición de gas", "Cromatografía", "Nonano"),
                this.variable("Composición de gas", "Cromatografía", "Decano"),
                this.variable("Composición de gas", "Cromatografía", "O2"),
                this.variable("Composición de gas", "Cromatografía", "CO"),
                this.variable("Composición de gas", "Cromatografía", "H2"),
                this.variable("Composición de gas", "Cromatografía", "Ar"));

            // The 21 components in the same order manejador0x05 reads them.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirCromatografia, new FuncionHandler(this.manejador0x04));
            
            // 0x05 leer cromatografia
            f = this.crearFuncion((byte)CodigoFuncion.LeerCromatografia, 90);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerCromatografia, new FuncionHandler(this.manejador0x05));

            // 0x16 congelar presion
            f = this.crearFuncion((byte)CodigoFuncion.CongelarPresion, 3);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.CongelarPresion, new FuncionHandler(this.manejador0x16));

            // 0x17 descongelar presion
            f = this.crearFuncion((byte)CodigoFuncion.DescongelarPresion, 3);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescongelarPresion, new FuncionHandler(this.manejador0x17));

            // 0x13 leer calibracion de presion
            f = this.crearFuncion((byte)CodigoFuncion.LeerCalibracionPresion, 32);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerCalibracionPresion, new FuncionHandler(this.manejador0x13));

            // 0x12 escribir calibracion de presion
            f = this.crearFuncion((byte)CodigoFuncion.EscribirCalibPresion, 3, this.variable("Calibración", "Calibración Presión", "Calibración Presión"));

            // The calibration writes carry the whole Calibracion object that the matching read
            // handler rebuilds.
            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirCalibPresion, new FuncionHandler(this.manejador0x12));

            // 0x08 leer presion
            f = this.crearFuncion((byte)CodigoFuncion.LeerPresion, 8);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerPresion, new FuncionHandler(this.manejador0x08));

            // 0x07 leer temperatura
            f = this.crearFuncion((byte)CodigoFuncion.LeerTemperatura, 8);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerTemperatura, new FuncionHandler(this.manejador0x07));

            // 0x11 leer calibracion de temperatura
            f = this.crearFuncion((byte)CodigoFuncion.LeerCalibracionTemperatura, 32);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.LeerCalibracionTemperatura, new FuncionHandler(this.manejador0x11));

            // 0x10 escribir calibracion de temperatura
            f = this.crearFuncion((byte)CodigoFuncion.EscribirCalibTemperatura, 3, this.variable("Calibración", "Calibración Temperatura", "Calibración Temperatura"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.EscribirCalibTemperatura, new FuncionHandler(this.manejador0x10));

            // 0x14 congelar temperatura
            f = this.crearFuncion((byte)CodigoFuncion.CongelarTemperatura, 3);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.CongelarTemperatura, new FuncionHandler(this.manejador0x14));

            // 0x15 descongelar temperatura
            f = this.crearFuncion((byte)CodigoFuncion.DescongelarTemperatura, 3);

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.DescongelarTemperatura, new FuncionHandler(this.manejador0x15));
        }

        /// <summary>
        /// Registers function 0x01 with Contraseña as its only parameter and manejador0x01 as its
        /// handler; agregarFunciones calls it before every other registration.
        /// </summary>
        public override void agregarFuncionDeLogin()
        {
            Funcion f = this.crearFuncion((byte)CodigoFuncion.Login, 3, this.variable("Cálculo y Sistema", "Contraseña", "Contraseña"));

            this.agregarFuncion(f);
            this.agregarManejadorFuncion((byte)CodigoFuncion.Login, new FuncionHandler(this.manejador0x01));
        }

        /// <summary>
        /// Tells each group which code reads it and which writes it. Several Cálculo y Sistema
        /// groups share 0x03 and 0x02 because one reply and one write carry them all. The firmware,
        /// Actuales and pointer groups get no write code, so they can only be read.
        /// </summary>
        protected override void asignarDescargaEnviarAGrupos()
        {
            Grupo grCalcSistPresYTemp = this.grupo("Cálculo y Sistema", "Presión y Temperatura");
            grCalcSistPresYTemp.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            grCalcSistPresYTemp.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;

            Grupo grCalcSistHoraDeContrato = this.grupo("Cálculo y Sistema", "Hora de Contrato");
            grCalcSistHoraDeContrato.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            grCalcSistHoraDeContrato.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;

            Grupo grMedidor = this.grupo("Cálculo y Sistema", "Medidor");
            grMedidor.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            grMedidor.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;

            Grupo grCalendario = this.grupo("Calendario", "Fecha y hora");
            grCalendario.FuncionLectura = (byte)CodigoFuncion.LeerFechaHoraEquipo;
            grCalendario.FuncionEscritura = (byte)CodigoFuncion.EscribirFechaHoraEquipo;

            Grupo grContraseña = this.grupo("Cálculo y Sistema", "Contraseña");
            grContraseña.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            grContraseña.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;

            Grupo grID = this.grupo("Cálculo y Sistema", "ID");
            grID.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;
            grID.FuncionEscritura = (byte)CodigoFuncion.EscribirConfiguracion;

            Grupo grVersionFirmware = this.grupo("Cálculo y Sistema", "Versión Firmware");
            grVersionFirmware.FuncionLectura = (byte)CodigoFuncion.LeerConfiguracion;

            Grupo grActInst = this.grupo("Actuales", "Instantáneos");
            grActInst.FuncionLectura = (byte)CodigoFuncion.LeerActualesInstantaneos;

            Grupo grActSthHorario = this.grupo("Actuales", "Acumulado Horario");
            grActSthHorario.FuncionLectura = (byte)CodigoFuncion.LeerActualesInstantaneos;

            Grupo grActSthDiario = this.grupo("Actuales", "Acumulado Diario");
            grActSthDiario.FuncionLectura = (byte)CodigoFuncion.LeerActualesInstantaneos;

            Grupo grCalTemperatura = this.grupo("Calibración", "Calibración Temperatura");
            grCalTemperatura.FuncionLectura = (byte)CodigoFuncion.LeerCalibracionTemperatura;
            grCalTemperatura.FuncionEscritura = (byte)CodigoFuncion.EscribirCalibTemperatura;

            Grupo grCalPresion = this.grupo("Calibración", "Calibración Presión");
            grCalPresion.FuncionLectura = (byte)CodigoFuncion.LeerCalibracionPresion;
            grCalPresion.FuncionEscritura = (byte)CodigoFuncion.EscribirCalibPresion;

            Grupo grPuertos = this.grupo("Puertos", "Puerto Esclavo");
            grPuertos.FuncionLectura = (byte)CodigoFuncion.LeerConfigPuerto;
            grPuertos.FuncionEscritura = (byte)CodigoFuncion.EscribirConfigPuerto;

            Grupo grPunterosHisto = this.grupo("Históricos", "Punteros");
            grPunterosHisto.FuncionLectura = (byte)CodigoFuncion.LeerPunteroHistoricos;

            Grupo grCromat = this.grupo("Composición de gas", "Cromatografía");
            grCromat.FuncionLectura = (byte)CodigoFuncion.LeerCromatografia;
            grCromat.FuncionEscritura = (byte)CodigoFuncion.EscribirCromatografia;

            Grupo grConfAlarmas = this.grupo("Eventos y alarmas", "Configuración Alarmas");
            grConfAlarmas.FuncionLectura = (byte)CodigoFuncion.LeerConfigAlarmas;
            grConfAlarmas.FuncionEscritura = (byte)CodigoFuncion.EscribirConfigAlarmas;

            Grupo grSdtCorregido = this.grupo("Salidas Digitales", "Corregido");
            grSdtCorregido.FuncionLectura = (byte)CodigoFuncion.LeerConfigSalidaSTD;
            grSdtCorregido.FuncionEscritura = (byte)CodigoFuncion.EscribirConfigSalidaSTD;

            Grupo grSdtNoCorregido = this.grupo("Salidas Digitales", "No corregido");
            grSdtNoCorregido.FuncionLectura = (byte)CodigoFuncion.LeerConfigSalidaACT;
            grSdtNoCorregido.FuncionEscritura = (byte)CodigoFuncion.EscribirConfigSalidaACT;
        }

        /// <summary>
        /// The same column arrays are used for the audit lists, so report rows have the layout of
        /// the page lists. ConfigAlarmas is built on a new Grupo under the facility, and the audit
        /// lists sit in the Internas group, where manejador0x29 finds the event list by the name
        /// auditEventos.
        /// </summary>
        private void agregarAlarmasEventos()
        {
			string[] columnasEventos = { "Fecha y Hora", "Tipo de Evento", "Valor anterior", "Valor Posterior", "Descripción Evento"};
            this.agregarVariableLista("Eventos y alarmas\\Eventos\\Eventos", false, 12, 20, columnasEventos);

            string[] columnasAlarmas = { "Fecha y Hora", "Descripción" };
            this.agregarVariableLista("Eventos y alarmas\\Alarmas\\Alarmas", false, 12, 20, columnasAlarmas);

            Facilidad f = this.facilidad("Eventos y alarmas");
            Grupo g = new Grupo("Configuración Alarmas", f);
            ConfigAlarmas c = new ConfigAlarmas("Configuración Alarmas", g);
            c.Editable = true;

            this.agregarVariableInterna("Eventos y alarmas\\Internas\\Alaram_puntero");
            this.agregarVariableInterna("Eventos y alarmas\\Internas\\Evento_puntero");

            Grupo ig = this.grupo("Eventos y alarmas", "Internas");
            // Held in fields as well: manejador0x2C appends through auditAlarmas directly, and
            // reporteAuditable empties both through the fields.
            this.auditAlarmas = new VariableLista("auditAlarmas", 0x01, 0x01, ig, columnasAlarmas);
            this.auditEventos = new VariableLista("auditEventos", 0x01, 0x01, ig, columnasEventos); 
        }

        /// <summary>
        /// Twenty-one components, each in percent with precision 4; the report and manejador0x05
        /// address them by these exact names.
        /// </summary>
        private void agregarCromatografia()
        {
            VariableSimple v;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Nitrógeno", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\CO2", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\H2S", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\H2O", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\He", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Metano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Etano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Propano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\IsoButano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\n-Butano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\IsoPentano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\n-Pentano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Hexano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Heptano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Octano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Nonano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Decano", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\O2", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\CO", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\H2", true, "%");
            v.Presicion = 4;
            v = this.agregarVarSimple("Composición de gas\\Cromatografía\\Ar", true, "%");
            v.Presicion = 4;
        }

        /// <summary>
        /// The same header array serves both lists, with the fourth header changed to "Pulsos/h"
        /// before the hourly list is created.
        /// </summary>
        private void agregarHistoricos()
        {
            this.agregarVarSimple("Históricos\\Punteros\\Puntero Diario", false);
            this.agregarVarSimple("Históricos\\Punteros\\Puntero Horario", false);

            string[] cabeceras = { "Registro", "Fecha y Hora", "Minutos de Flujo", 
                "Pulsos/d", "Presión Promedio", "Temperatura Promedio", "Volumen Corregido",
                "Volumen Sin Corregir", "Poder Calorífico Promedio", "SPGR Promedio"};
            this.agregarVariableHistorico("Históricos\\Diarios\\Diarios", CantidadRegHistDiarios, cabeceras);
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_ultimo");
            cabeceras[3] = "Pulsos/h";
            this.agregarVariableHistorico("Históricos\\Horarios\\Horarios", CantidadRegHistHorarios, cabeceras);
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_ultimo");
        }

        /// <summary>
        /// Each option registers the byte the device uses together with a label, and manejador0x0D
        /// stores the raw byte; for example Velocidad 0x05 has the label "9600" and Activo uses
        /// 0xff for "Si".
        /// </summary>
        private void agregarPuertos()
        {
            this.agregarVarSimple("Puertos\\Puerto Esclavo\\Dirección Modbus", true);
            VariableSimple var = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Velocidad", true, "bps");
            var.agregarValorPosible((byte)0x00, "300");
            var.agregarValorPosible((byte)0x01, "600");
            var.agregarValorPosible((byte)0x02, "1200");
            var.agregarValorPosible((byte)0x03, "2400");
            var.agregarValorPosible((byte)0x04, "4800");
            var.agregarValorPosible((byte)0x05, "9600");
            var.agregarValorPosible((byte)0x06, "14400");
            var.agregarValorPosible((byte)0x07, "19200");
            var.agregarValorPosible((byte)0x08, "28800");
            var.agregarValorPosible((byte)0x09, "38400");
            var.agregarValorPosible((byte)0x0A, "57600");
            var.agregarValorPosible((byte)0x0B, "115200");
            var = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Paridad", true);
            var.agregarValorPosible((byte)0x00, "Ninguna");
            var.agregarValorPosible((byte)0x01, "Impar");
            var.agregarValorPosible((byte)0x02, "Par");
            var = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Bits de datos", true);
            var.agregarValorPosible((byte)0x00, "7");
            var.agregarValorPosible((byte)0x01, "8");
            var = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Bit de stop", true);
            var.agregarValorPosible((byte)0x00, "1");
            var.agregarValorPosible((byte)0x01, "2");
            var = this.agregarVarSimple("Puertos\\Puerto Esclavo\\Activo", true);
            var.agregarValorPosible((byte)0x00, "No");
            var.agregarValorPosible((byte)0xff, "Si");
        }

        /// <summary>
        /// Both calibration objects are marked editable so their points can be changed locally
        /// before escribirCalibTemperatura or escribirCalibPresion sends them.
        /// </summary>
        private void agregarCalibracion()
        {
            Facilidad f = this.obtenerFacilidad("Calibración");
            Grupo ag = this.obtenerGrupo("Calibración Temperatura", f);
            Calibracion cTemp = new Calibracion("Calibración Temperatura", ag);
            cTemp.Editable = true;

            ag = this.obtenerGrupo("Calibración Presión", f);
            Calibracion cPres = new Calibracion("Calibración Presión", ag);
            cPres.Editable = true;
        }

        private void agregarFechaHora()
        {
            this.agregarVarSimple("Calendario\\Fecha y hora\\Fecha correctora", true);
            this.agregarVarSimple("Calendario\\Fecha y hora\\Hora correctora", true);
        }

        /// <summary>
        /// Precision set here is what the report passes to Utilidades.round. The internal
        /// Actuales\Instant variables, separate from Instantáneos, hold the single-sensor readings
        /// of functions 0x07 and 0x08.
        /// </summary>
        private void agregarActuales()
        {
            VariableSimple var;
            var = this.agregarVarSimple("Actuales\\Instantáneos\\Presión", false, "bar");
            var.Presicion = 2;
            var = this.agregarVarSimple("Actuales\\Instantáneos\\Temperatura", false, "ºC");
            var.Presicion = 2;
            var = this.agregarVarSimple("Actuales\\Instantáneos\\Caudal corregido", false, "m³/h");
            var.Presicion = 1;
            var = this.agregarVarSimple("Actuales\\Instantáneos\\Caudal sin corregir", false, "m³/h");
            var.Presicion = 1;
            var = this.agregarVarSimple("Actuales\\Instantáneos\\Fpv", false);
            var.Presicion = 6;
            var = this.agregarVarSimple("Actuales\\Instantáneos\\HeatVal", false, "MJ/m³");
            var.Presicion = 1;
            var = this.agregarVarSimple("Actuales\\Instantáneos\\SpGr", false);
            var.Presicion = 4;
            var = this.agregarVarSimple("Actuales\\Instantáneos\\Vol. proyectado", false);
            var.Presicion = 1;

            var = this.agregarVarSimple("Actuales\\Acumulado Horario\\Vol. corregido acumulado", false);
            var.Presicion = 1;
            var = this.agregarVarSimple("Actuales\\Acumulado Horario\\Vol. s/corregir acumulado", false);
            var.Presicion = 1;

            var = this.agregarVarSimple("Actuales\\Acumulado Diario\\Vol. corregido acumulado", false);
            var.Presicion = 1;
            var = this.agregarVarSimple("Actuales\\Acumulado Diario\\Vol. s/corregir acumulado", false);
            var.Presicion = 1;

            this.agregarVariableInterna("Actuales\\Instant\\Temp_Inst_Valor");
            this.agregarVariableInterna("Actuales\\Instant\\Temp_Inst_AD");
            this.agregarVariableInterna("Actuales\\Instant\\Pres_Inst_Valor");
            this.agregarVariableInterna("Actuales\\Instant\\Pres_Inst_AD");
        }

        /// <summary>
        /// Tipo de turbina uses the bytes 0x00 and 0xff, the same two values that manejador0x29
        /// compares as 0 and 255 for turbine-type change events.
        /// </summary>
        private void agregarCalculoSistema()
        {
            VariableSimple var;
            var = this.agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Presión Atmosférica", true, "bar");
            var.Presicion = 6;
            var = this.agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Presión Base", true, "bar");
            var.Presicion = 6;
            var = this.agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Temperatura Base", true, "ºC");
            var.Presicion = 2;

            this.agregarVarSimple("Cálculo y Sistema\\Hora de Contrato\\Hora de Contrato", true, "horas") ;

            this.agregarVarSimple("Cálculo y Sistema\\Medidor\\K Factor", true, "p/m³");
            var = this.agregarVarSimple("Cálculo y Sistema\\Medidor\\Preset de pulsos", true, "pulsos");
            var.Presicion = 1;
            var = this.agregarVarSimple("Cálculo y Sistema\\Medidor\\Tipo de turbina", true);
            var.agregarValorPosible((byte)0x00, "Baja frecuencia");
            var.agregarValorPosible((byte)0xff, "Alta frecuencia");

            this.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Contraseña", true);
            this.agregarVarSimple("Cálculo y Sistema\\ID\\Identificación", true);
            this.agregarVarSimple("Cálculo y Sistema\\Versión Firmware\\Versión Firmware", false);
        }

        private void agregarSalidasDigitales()
        {
            VariableSimple var;
            var = this.agregarVarSimple("Salidas Digitales\\Corregido\\Volumen", true, "m³");
            var.Presicion = 2;
            this.agregarVarSimple("Salidas Digitales\\Corregido\\Duración", true, "segundos");

            var = this.agregarVarSimple("Salidas Digitales\\No corregido\\Volumen", true, "m³");
            var.Presicion = 2;
            this.agregarVarSimple("Salidas Digitales\\No corregido\\Duración", true, "segundos");
        }
        #endregion

        #region metodos privados para interpretar las respuestas
        /// <summary>
        /// Decodes one 40-byte historic record starting at offset and moves offset past it through
        /// ref, so callers can decode consecutive records from one reply. It yields ten fields: the
        /// record number with four digits (7 becomes "0007"), a DateTime or null, then eight
        /// floats, all but the sixth formatted as "0.00" strings.
        /// </summary>
        private List<object> tomarEntradaHistorico(int registro, byte[] respuesta, ref int offset)
        {
            List<object> ret = new List<object>();

            ret.Add(registro.ToString("0000"));
            float temp;

            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            // Scaled by 100 before validation and conversion, whereas the clock time decoded by
            // manejador0x0F is used as stored.
            float tempc = BitConverter.ToSingle(respuesta, offset) * 100.0f;
            offset += 4;
            // An invalid date or time gives null in column 1; the row is still returned, and the
            // report skips it.
            if (!Utilidades.esValidaFecha(temp) || !Utilidades.esValidaTiempo(tempc))
            {
                ret.Add(null);
            }
            else
            {
                ret.Add(Utilidades.convertirFechaHora2DateTime(temp, tempc));
            }
        
            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(temp.ToString("0.00"));
            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(temp.ToString("0.00"));
            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(temp.ToString("0.00"));
            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(temp.ToString("0.00"));
            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(temp.ToString("0.00"));
            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(temp);
            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(temp.ToString("0.00"));
            temp = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            ret.Add(temp.ToString("0.00"));

            return ret;
        }

        /// <summary>
        /// Forwards the sequence start to OnInicioDescarga when someone is subscribed.
        /// </summary>
        private void InicioDescarga()
        {
            if (this.OnInicioDescarga != null)
            {
                this.OnInicioDescarga();
            }
        }
        /// <summary>
        /// Clears secDescargar before raising the event, so a handler that calls
        /// estoyDescargandoHistoricos already sees false.
        /// </summary>
        private void FinDescarga()
        {
            this.secDescargar = null;

            if (this.OnFinDescargaHistorico != null)
            {
                this.OnFinDescargaHistorico();
            }
        }
        /// <summary>
        /// Same ordering as FinDescarga, raising OnCancelarDescargaHistorico instead.
        /// </summary>
        private void DescargaCancelada()
        {
            this.secDescargar = null;

            if (this.OnCancelarDescargaHistorico != null)
            {
                this.OnCancelarDescargaHistorico();
            }
        }

        #region manejadores de respuestas
        /// <summary>
        /// Only sets logged, on a reply whose second byte is 0x06. OnPrimerLogin fires only when
        /// logged is true, a subscriber exists and primerLogin is still set; with no subscriber
        /// primerLogin stays true, so the event can still fire at a later login. The method returns
        /// true even for a rejected login.
        /// </summary>
        private bool manejador0x01(byte f, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 0x06)
            {
                this.logged = true;
            }

            if (this.logged && this.OnPrimerLogin != null && this.primerLogin)
            {
                this.primerLogin = false;
                this.OnPrimerLogin(this);
            }

            return true;
        }

        /// <summary>
        /// Write handlers of this shape return false unless the second reply byte is 0x06; on
        /// acknowledgment they sync every parameter variable of function f, marking the values sent
        /// as matching the device.
        /// </summary>
        private bool manejador0x02(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }

        /// <summary>
        /// Decodes the configuration reply after one leading byte: floats at offsets 1, 5, 9, 13
        /// and 17, the 8-byte ASCII password at 21, the 23-byte ID at 29 followed by one skipped
        /// byte, the firmware float at 53, atmospheric pressure at 57 and the turbine-type byte at
        /// 61.
        /// </summary>
        private bool manejador0x03(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 0;

            VariableSimple var = (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base");
            ++offset;
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "K Factor");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Contraseña");
            var.Dato = ASCIIEncoding.ASCII.GetString(respuesta, offset, 8);
            var.sincronizar();
            offset += 8;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "ID", "Identificación");
            // The appended space makes the ID 24 characters, the same width the offset advances
            // over.
            var.Dato = ASCIIEncoding.ASCII.GetString(respuesta, offset, 23) + " ";
            //Solucion temporal al problema de que hay veces que el última caracter de la identificación viene '\0'. Funciona en .Net Framework 4
            var.Dato = var.Dato.ToString().Replace('\0', ' ');
            
            var.sincronizar();
            offset += 24;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Tipo de turbina");
            var.Dato = respuesta[offset];
            var.sincronizar();

            return true;
        }

        /// <summary>
        /// Acknowledgment of the composition write; on success all 21 component variables are
        /// synced.
        /// </summary>
        private bool manejador0x04(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }

        /// <summary>
        /// Reads 21 consecutive floats from offset 1, bytes 1 to 84, in the order function 0x04
        /// lists them.
        /// </summary>
        private bool manejador0x05(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nitrógeno");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO2");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2S");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2O");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "He");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Metano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Etano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Propano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoButano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Butano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoPentano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Pentano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Hexano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Heptano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Octano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nonano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Decano");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "O2");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Ar");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            return true;
        }

        /// <summary>
        /// Ten floats at offsets 1 to 37, four bytes at 41 are skipped, then the daily volumes are
        /// read at 45 and 49.
        /// </summary>
        private bool manejador0x06(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple i = (VariableSimple)this.variable("Actuales", "Instantáneos", "Presión");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Instantáneos", "Temperatura");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Instantáneos", "Caudal corregido");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Instantáneos", "Caudal sin corregir");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Instantáneos", "Fpv");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Instantáneos", "HeatVal");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Instantáneos", "SpGr");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Instantáneos", "Vol. proyectado");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Acumulado Horario", "Vol. corregido acumulado");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Acumulado Horario", "Vol. s/corregir acumulado");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            //ineficiencia del protocolo
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Acumulado Diario", "Vol. corregido acumulado");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();
            offset += 4;

            i = (VariableSimple)this.variable("Actuales", "Acumulado Diario", "Vol. s/corregir acumulado");
            i.Dato = BitConverter.ToSingle(respuesta, offset);
            i.sincronizar();

            return true;
        }

        /// <summary>
        /// A float value at offset 1, then a 16-bit ADC count at 5, stored in the internal
        /// Actuales\Instant variables.
        /// </summary>
        private bool manejador0x07(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple var = (VariableSimple)this.variable("Actuales", "Instant", "Temp_Inst_Valor");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Actuales", "Instant", "Temp_Inst_AD");
            var.Dato = BitConverter.ToUInt16(respuesta, offset);
            var.sincronizar();
            offset += 2;

            return true;
        }

        /// <summary>
        /// Same layout as manejador0x07, for the pressure sensor.
        /// </summary>
        private bool manejador0x08(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple var = (VariableSimple)this.variable("Actuales", "Instant", "Pres_Inst_Valor");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Actuales", "Instant", "Pres_Inst_AD");
            var.Dato = BitConverter.ToUInt16(respuesta, offset);
            var.sincronizar();
            offset += 2;

            return true;
        }

        /// <summary>
        /// Two signed 16-bit pointers at offsets 1 and 3, daily first.
        /// </summary>
        private bool manejador0x09(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple var = (VariableSimple)this.variable("Históricos", "Punteros", "Puntero Diario");
            var.Dato = BitConverter.ToInt16(respuesta, offset);
            var.sincronizar();
            offset += 2;

            var = (VariableSimple)this.variable("Históricos", "Punteros", "Puntero Horario");
            var.Dato = BitConverter.ToInt16(respuesta, offset);
            var.sincronizar();
            offset += 2;

            return true;
        }

        private bool manejador0x10(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }

        /// <summary>
        /// The reply holds five floats at 1, 5, 9, 13 and 17, followed by five ushorts at 21, 23,
        /// 25, 27 and 29. The list is cleared first, so it ends with exactly these five points.
        /// </summary>
        private bool manejador0x11(byte f, byte[] respuesta, Correctora c)
        {
            int cant = 5;
            int offset = 1;
            float temp;
            ushort adc;

            Calibracion var = (Calibracion)this.variable("Calibración", "Calibración Temperatura", "Calibración Temperatura");
            var.BorrarTodasEntradas();

            for (int i = 0; i < cant; ++i)
            {
                int unoffset = offset;

                string eti = "Temperatura " + (i + 1).ToString();
                temp = BitConverter.ToSingle(respuesta, offset);
                // ADC position for point i is offset + (5 − i)·4 + i·2: i = 0 gives 1 + 20 = 21, i
                // = 2 gives 9 + 12 + 4 = 25 and i = 4 gives 17 + 4 + 8 = 29; offset then resets to
                // the next float.
                offset += (5 - i) * 4;
                offset += i * 2;
                adc = BitConverter.ToUInt16(respuesta, offset);
                offset = unoffset + 4;

                var.agregarEntrada(eti, temp, adc, "ºC");
            }
            var.sincronizar();
            return true;
        }

        /// <summary>
        /// Sets the flag only on acknowledgment; the method returns true either way, so a rejected
        /// freeze is not reported as a failure.
        /// </summary>
        private bool manejador0x14(byte f, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 0x06)
            {
                this.temperaturaCongelada = true;
            }

            return true;
        }

        private bool manejador0x15(byte f, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 0x06)
            {
                this.temperaturaCongelada = false;
            }

            return true;
        }

        /// <summary>
        /// Same layout and offset arithmetic as manejador0x11, labelled "Presión n" and unit bar.
        /// </summary>
        private bool manejador0x13(byte f, byte[] respuesta, Correctora c)
        {
            int cant = 5;
            int offset = 1;
            float valor;
            ushort adc;

            Calibracion var = (Calibracion)this.variable("Calibración", "Calibración Presión", "Calibración Presión");
            var.BorrarTodasEntradas();

            for (int i = 0; i < cant; ++i)
            {
                int unoffset = offset;

                string eti = "Presión " + (i + 1).ToString();
                valor = BitConverter.ToSingle(respuesta, offset);
                offset += (5 - i) * 4;
                offset += i * 2;
                adc = BitConverter.ToUInt16(respuesta, offset);
                offset = unoffset + 4;

                var.agregarEntrada(eti, valor, adc, "bar");
            }
            var.sincronizar();
            return true;
        }

        private bool manejador0x12(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }

        private bool manejador0x16(byte f, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 0x06)
            {
                this.presionCongelada = true;
            }

            return true;
        }
        private bool manejador0x17(byte f, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 0x06)
            {
                this.presionCongelada = false;
            }

            return true;
        }

        private bool manejador0x0E(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }

        /// <summary>
        /// Time float at offset 1, date float at 5, both stored as received.
        /// </summary>
        private bool manejador0x0F(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple var = this.variableSimple("Calendario", "Fecha y hora", "Hora correctora");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = this.variableSimple("Calendario", "Fecha y hora", "Fecha correctora");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            return true;
        }

        /// <summary>
        /// Volume float at offset 1, then the duration as a ushort at 5.
        /// </summary>
        private bool manejador0x30(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple var = (VariableSimple)this.variable("Salidas Digitales", "Corregido", "Volumen");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Salidas Digitales", "Corregido", "Duración");
            var.Dato = BitConverter.ToUInt16(respuesta, offset);
            var.sincronizar();
            offset += 2;

            return true;
        }
        private bool manejador0x36(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }

        /// <summary>
        /// Same layout as manejador0x30, for the non-corrected output.
        /// </summary>
        private bool manejador0x31(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple var = (VariableSimple)this.variable("Salidas Digitales", "No corregido", "Volumen");
            var.Dato = BitConverter.ToSingle(respuesta, offset);
            var.sincronizar();
            offset += 4;

            var = (VariableSimple)this.variable("Salidas Digitales", "No corregido", "Duración");
            var.Dato = BitConverter.ToUInt16(respuesta, offset);
            var.sincronizar();
            offset += 2;

            return true;
        }
        private bool manejador0x37(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }
        
        /// <summary>
        /// Numbers the record from regHistoricoDiarioUltimo and adds it only when its field count
        /// matches the list's columns. The counter still advances by one when the row is not added,
        /// so numbering stays tied to the requested position.
        /// </summary>
        private bool manejador0x0A(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista hist = HistoricoDiarios;

            int numReg = this.regHistoricoDiarioUltimo;
            List<object> e = this.tomarEntradaHistorico(numReg, respuesta, ref offset);
            if (e.Count == hist.Columnas.Length)
            {
                hist.AgregarEntrada(e.ToArray());
            }
            this.regHistoricoDiarioUltimo++;

            hist.sincronizar();

            return true;
        }

        /// <summary>
        /// Four consecutive 40-byte records, bytes 1 to 160. numReg counts locally while the shared
        /// counter advances once by four at the end; for example a counter of 10 labels records
        /// 0010 to 0013 and leaves 14.
        /// </summary>
        private bool manejador0x2A(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista hist = HistoricoDiarios;

            int numReg = this.regHistoricoDiarioUltimo;
            for (int i = 0; i < 4; ++i)
            {
                List<object> e = this.tomarEntradaHistorico(numReg, respuesta, ref offset);
                if (e.Count == hist.Columnas.Length)
                {
                    hist.AgregarEntrada(e.ToArray());
                }

                numReg++;
            }
            this.regHistoricoDiarioUltimo += 4;
            hist.sincronizar();

            return true;
        }

        /// <summary>
        /// Twelve records, bytes 1 to 480; a counter of 10 labels 0010 to 0021 and leaves 22.
        /// </summary>
        private bool manejador0x4A(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista hist = HistoricoDiarios;

            int numReg = this.regHistoricoDiarioUltimo;
            for (int i = 0; i < 12; ++i)
            {
                List<object> e = this.tomarEntradaHistorico(numReg, respuesta, ref offset);
                if (e.Count == hist.Columnas.Length)
                {
                    hist.AgregarEntrada(e.ToArray());
                }
                numReg++;
            }
            this.regHistoricoDiarioUltimo += 12;
            hist.sincronizar();

            return true;
        }

        /// <summary>
        /// Hourly counterpart of manejador0x0A, numbered from regHistoricoHorarioUltimo.
        /// </summary>
        private bool manejador0x0B(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista hist = HistoricoHorarios;

            int numReg = this.regHistoricoHorarioUltimo;
            List<object> e = this.tomarEntradaHistorico(numReg, respuesta, ref offset);
            if (e.Count == hist.Columnas.Length)
            {
                hist.AgregarEntrada(e.ToArray());
            }
            this.regHistoricoHorarioUltimo++;

            hist.sincronizar();

            return true;
        }

        /// <summary>
        /// Hourly counterpart of manejador0x2A: four records, counter advanced by four.
        /// </summary>
        private bool manejador0x2B(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista hist = HistoricoHorarios;

            int numReg = this.regHistoricoHorarioUltimo;
            for (int i = 0; i < 4; ++i)
            {
                List<object> e = this.tomarEntradaHistorico(numReg, respuesta, ref offset);
                if (e.Count == hist.Columnas.Length)
                {
                    hist.AgregarEntrada(e.ToArray());
                }

                numReg++;
            }
            this.regHistoricoHorarioUltimo += 4;

            hist.sincronizar();

            return true;
        }

        /// <summary>
        /// Hourly counterpart of manejador0x4A: twelve records, counter advanced by twelve.
        /// </summary>
        private bool manejador0x4B(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista hist = HistoricoHorarios;

            int numReg = this.regHistoricoHorarioUltimo;
            for (int i = 0; i < 12; ++i)
            {
                List<object> e = this.tomarEntradaHistorico(numReg, respuesta, ref offset);
                if (e.Count == hist.Columnas.Length)
                {
                    hist.AgregarEntrada(e.ToArray());
                }
                numReg++;
            }
            this.regHistoricoHorarioUltimo += 12;

            hist.sincronizar();

            return true;
        }

        private bool manejador0x0C(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }

        /// <summary>
        /// Six single bytes at offsets 1 to 6, stored raw; the labels registered in agregarPuertos
        /// interpret them.
        /// </summary>
        private bool manejador0x0D(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;

            VariableSimple var = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Dirección Modbus");
            var.Dato = respuesta[offset];
            var.sincronizar();
            ++offset;

            var = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Velocidad");
            var.Dato = respuesta[offset];
            var.sincronizar();
            ++offset;

            var = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Paridad");
            var.Dato = respuesta[offset];
            var.sincronizar();
            ++offset;

            var = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Bits de datos");
            var.Dato = respuesta[offset];
            var.sincronizar();
            ++offset;

            var = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Bit de stop");
            var.Dato = respuesta[offset];
            var.sincronizar();
            ++offset;

            var = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Activo");
            var.Dato = respuesta[offset];
            var.sincronizar();
            ++offset;

            return true;
        }

        /// <summary>
        /// Decodes one page of 12 alarm records of 18 bytes each. The page number is taken from the
        /// pointer before the visible list is cleared, and every row, including those with a null
        /// date, goes into both the visible list and the audit list.
        /// </summary>
        private bool manejador0x2C(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            int count = 12;
            VariableLista var = (VariableLista)this.variable("Eventos y alarmas", "Alarmas", "Alarmas");
            var.PaginaActual = this.ultimaPaginaLeidaDeAlarmas;
            var.BorrarTodasEntradas();

            for (int i = 0; i < count; ++i)
            {
                int unoffset = offset;
                object[] fila = new object[var.Columnas.Length];

                float temp = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                float tempc = BitConverter.ToSingle(respuesta, offset) * 100.0f;
                offset += 4;
                if (!Utilidades.esValidaFecha(temp) || !Utilidades.esValidaTiempo(tempc))
                {
                    fila[0] = null;
                }
                else
                {
                    fila[0] = Utilidades.convertirFechaHora2DateTime(temp, tempc);
                }
                // One byte and then eight more are skipped, so the alarm code sits 17 bytes into
                // the record.
                ++offset;

                offset += 4;
                offset += 4;

                // Codes not listed become "Ninguno".
                switch (respuesta[offset])
                {
                    case 0x14: fila[1] = "Presión baja" ; break;
                    case 0x15: fila[1] = "Temperatura baja" ; break;
                    case 0x16: fila[1] = "Caudal instantáneo corregido bajo" ; break;
                    case 0x17: fila[1] = "Caudal instantáneo sin corregir bajo" ; break;
                    case 0x18: fila[1] = "Volumen diario bajo" ; break;
                    case 0x19: fila[1] = "Volumen horario bajo" ; break;
                    case 0x1A: fila[1] = "Batería Baja" ; break;

                    case 0x1E: fila[1] = "Presión normal" ; break;
                    case 0x1F: fila[1] = "Temperatura normal" ; break;
                    case 0x20: fila[1] = "Caudal instantáneo corregido normal" ; break;
                    case 0x21: fila[1] = "Caudal instantáneo sin corregir normal" ; break;
                    case 0x22: fila[1] = "Volumen diario normal" ; break;
                    case 0x23: fila[1] = "Volumen horario normal" ; break;
                    case 0x24: fila[1] = "Batería normal"; break;

                    case 0x28: fila[1] = "Presión alta" ; break;
                    case 0x29: fila[1] = "Temperatura alta" ; break;
                    case 0x2A: fila[1] = "Caudal instantáneo corregido alta" ; break;
                    case 0x2B: fila[1] = "Caudal instantáneo sin corregir alta" ; break;
                    case 0x2C: fila[1] = "Volumen diario alta" ; break;
                    case 0x2D: fila[1] = "Volumen horario alta" ; break;

                    default: fila[1] = "Ninguno" ; break;
                }
                ++offset;

                var.AgregarEntrada(fila);
                this.auditAlarmas.AgregarEntrada(fila);

                // Keeps an 18-byte stride per record: after reading the code the offset is
                // unoffset + 18, so this adds zero, and it would realign the next record if the
                // reads above consumed more or fewer bytes.
                offset += 18 - (offset - unoffset);
            }

            var.sincronizar();

            return true;
        }

        /// <summary>
        /// Each 18-byte event record holds the date float at +0, the time float at +4 (scaled by
        /// 100), the previous and new values as floats at +8 and +12, the type byte at +16 and the
        /// description byte at +17.
        /// </summary>
        private bool manejador0x29(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            int count = 12;
            // Found by the name agregarAlarmasEventos gave the audit event list in the Internas
            // group.
            VariableLista eventosAuditables = this.variableLista("Eventos y alarmas", "Internas", "auditEventos");
            VariableLista var = (VariableLista)this.variable("Eventos y alarmas", "Eventos", "Eventos");
            var.PaginaActual = this.ultimaPaginaLeidaDeEventos;
            var.BorrarTodasEntradas();

            for (int i = 0; i < count; ++i)
            {
                int unoffset = offset;
                object[] fila = new object[var.Columnas.Length];

                float temp = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                float tempc = BitConverter.ToSingle(respuesta, offset) * 100.0f;
                offset += 4;
                if (!Utilidades.esValidaFecha(temp) || !Utilidades.esValidaTiempo(tempc))
                {
                    fila[0] = null;
                }
                else
                {
                    fila[0] = Utilidades.convertirFechaHora2DateTime(temp, tempc);
                }

                fila[2] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                fila[3] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;

                byte tipoEvento = respuesta[offset];
                switch (tipoEvento)
                {
                    case 1: fila[1] = "Cambio"; break;
                    case 2: fila[1] = "Calibración"; break;
                    case 3: fila[1] = "Sistema"; break;
                    default: fila[1] = "Ninguno"; break;
                }
                ++offset;

                byte descEvento = respuesta[offset];
                // Default text kept for any type and description pair not listed below.
                fila[4] = "Evento inválido";
                switch (tipoEvento)
                {
                    case 1:
                        {
                            switch (descEvento)
                            {
                                case 1: fila[4] = "Presión Base" ; break;
                                case 2: fila[4] = "Temperatura Base" ; break;
                                case 3: fila[4] = "Presión Atmosférica" ; break;
                                case 4: fila[4] = "Tipo de presión estática" ; break;
                                case 5: fila[4] = "Límite inferior de presión " ; break;
                                case 6: fila[4] = "Hora de contrato" ; break;
                                case 7: fila[4] = "Diámetro de placa" ; break;
                                case 8: fila[4] = "Diámetro de caño" ; break;
                                case 9: fila[4] = "K-Factor" ; break;
                                // For a turbine-type change, the values 0 and 255 are replaced by
                                // the labels of the two options registered for Tipo de turbina;
                                // any other value stays a float.
                                case 10: 
                                    {
                                        fila[4] = "Tipo de turbina (alta / baja frecuencia)" ;
                                        if (((string)fila[1]).Equals("Cambio"))
                                        {
                                            if ((float)fila[2] == 0)
                                            {
                                                fila[2] = "Baja frecuencia";
                                            }
                                            else if ((float)fila[2] == 255)
                                            {
                                                fila[2] = "Alta frecuencia";
                                            }
                                            if ((float)fila[3] == 0)
                                            {
                                                fila[3] = "Baja frecuencia";
                                            }
                                            else if ((float)fila[3] == 255)
                                            {
                                                fila[3] = "Alta frecuencia";
                                            }
                                        }
                                    } break;
                                case 11: fila[4] = "Preset de pulsos" ; break;
                                case 12: fila[4] = "Fecha y hora" ; break;
                                case 13: fila[4] = "Límite inferior de temperatura" ; break;
                                case 14: fila[4] = "Límite superior de temperatura" ; break;
                                case 15: fila[4] = "Límite inferior de presión estática" ; break;
                                case 16: fila[4] = "Límite superior de presión estática" ; break;
                                case 17: fila[4] = "Límite inferior de presión diferencial" ; break;
                                case 18: fila[4] = "Límite superior de presión diferencial" ; break;
                                case 19: fila[4] = "Cromatografía (En línea / Fija)" ; break;
                                case 20: fila[4] = "Master MVS (Activo / No activo)" ; break;
                                case 21: fila[4] = "Master - Registro Presión" ; break;
                                case 22: fila[4] = "Master - Registro Temperatura" ; break;
                                case 23: fila[4] = "Master - Registro Presión Diferencial" ; break;
                                case 24: fila[4] = "Master - Registro Caudal sin corregir" ; break;
                                case 25: fila[4] = "Master - Unidades Presión" ; break;
                                case 26: fila[4] = "Master - Unidades Temperatura" ; break;
                                case 27: fila[4] = "Master - Unidades Presión Diferencial" ; break;
                                case 28: fila[4] = "Master - Unidades Caudal sin corregir" ; break;
                                case 29: fila[4] = "Cromatografía fija" ; break;

                            }
                        } break;

                    case 2:
                        {
                            switch (descEvento)
                            {
                                case 1: fila[4] = "Transmisor de Temperatura" ; break;
                                case 2: fila[4] = "Transmisor de Presión" ; break;
                                case 3: fila[4] = "Transmisor de Presión Diferencial" ; break;
                            }
                        } break;

                    case 3:
                        {
                            switch (descEvento)
                            {
                                case 1: fila[4] = "Reinicio (arranque)" ; break;
                            }
                        } break;
                }
                ++offset;

                var.AgregarEntrada(fila);
                eventosAuditables.AgregarEntrada(fila);

                offset += 18 - (offset - unoffset);
            }

            var.sincronizar();

            return true;
        }

        /// <summary>
        /// Six minimum floats at offsets 1 to 21, six maximum floats at 25 to 45 and six status
        /// bytes at 49 to 54; the list is cleared first and rebuilt with six rows.
        /// </summary>
        private bool manejador0x42(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            ConfigAlarmas var = (ConfigAlarmas)this.variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas");
            var.BorrarTodasEntradas();
            List<object[]> alarmas = new List<object[]>();

            for (int i = 0; i < 6; ++i)
            {
                alarmas.Add(new object[5]);
            }

            // Titles and units are placed through ConfigAlarmas.ENTRADAS, while minimum, maximum
            // and status are placed by loop index, so the ENTRADAS values must be 0 to 5 in the
            // order the device sends them for the numbers to land under the right title.
            alarmas[(int)ConfigAlarmas.ENTRADAS.PRESION][(int)ConfigAlarmas.POSICION_CAMPOS.TITULO] = "Presión";
            alarmas[(int)ConfigAlarmas.ENTRADAS.TEMP][(int)ConfigAlarmas.POSICION_CAMPOS.TITULO] = "Temperatura";
            alarmas[(int)ConfigAlarmas.ENTRADAS.QSTD][(int)ConfigAlarmas.POSICION_CAMPOS.TITULO] = "Qstd";
            alarmas[(int)ConfigAlarmas.ENTRADAS.QACT][(int)ConfigAlarmas.POSICION_CAMPOS.TITULO] = "Qact";
            alarmas[(int)ConfigAlarmas.ENTRADAS.VDIA][(int)ConfigAlarmas.POSICION_CAMPOS.TITULO] = "Volumen Diario";
            alarmas[(int)ConfigAlarmas.ENTRADAS.VHORA][(int)ConfigAlarmas.POSICION_CAMPOS.TITULO] = "Volumen Horario";

            for (int i = 0; i < 6; ++i)
            {
                alarmas[i][(int)ConfigAlarmas.POSICION_CAMPOS.MINIMO] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
            }
            for (int i = 0; i < 6; ++i)
            {
                alarmas[i][(int)ConfigAlarmas.POSICION_CAMPOS.MAXIMO] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
            }
            for (int i = 0; i < 6; ++i)
            {
                string estado = "";
                // Unknown status codes become "Inválido".
                switch (respuesta[offset])
                {
                    case 0x01: estado = "Sensor de presion desconectado"; break;
                    case 0x02: estado = "Sensor de presion conectado"; break;
                    case 0x03: estado = "Sensor de presion fuera de rango"; break;
                    case 0x04: estado = "Sensor de presion diferencial desconectado"; break;
                    case 0x05: estado = "Sensor de presion diferencial conectado"; break;
                    case 0x06: estado = "Sensor de presion diferencial fuera de rango"; break;
                    case 0x07: estado = "Sensor de temperatura desconectado"; break;
                    case 0x08: estado = "Sensor de temperatura conectado"; break;
                    case 0x09: estado = "Sensor de temperatura fuera de rango"; break;
                    case 0x0A: estado = "Falla comunicación con cromatografo"; break;

                    case 0x0B: estado = "Comunicación con cromatografo normal"; break;
                    case 0x14: estado = "Presion baja"; break;
                    case 0x15: estado = "Temperatura baja"; break;
                    case 0x16: estado = "Caudal instantaneo corregido bajo"; break;
                    case 0x17: estado = "Caudal instantaneo sin corregir bajo"; break;
                    case 0x18: estado = "Volumen diario bajo"; break;
                    case 0x19: estado = "Volumen horario bajo"; break;
                    case 0x1A: estado = "Bateria Baja"; break;

                    case 0x1E: estado = "Presion normal"; break;
                    case 0x1F: estado = "Temperatura normal"; break;
                    case 0x20: estado = "Caudal instantaneo corregido normal"; break;
                    case 0x21: estado = "Caudal instantaneo sin corregir normal"; break;
                    case 0x22: estado = "Volumen diario normal"; break;
                    case 0x23: estado = "Volumen horario normal"; break;

                    case 0x28: estado = "Presion alta"; break;
                    case 0x29: estado = "Temperatura alta"; break; 
                    case 0x2A: estado = "Caudal instantaneo corregido alto"; break;
                    case 0x2B: estado = "Caudal instantaneo sin corregir alto"; break;
                    case 0x2C: estado = "Volumen diario alto"; break;
                    case 0x2D: estado = "Volumen horario alto"; break;

                    default: estado = "Inválido"; break;
                }

                alarmas[i][(int)ConfigAlarmas.POSICION_CAMPOS.ESTADO] = estado;
                ++offset;
            }
            alarmas[(int)ConfigAlarmas.ENTRADAS.PRESION][(int)ConfigAlarmas.POSICION_CAMPOS.UNIDAD] = "bar";
            alarmas[(int)ConfigAlarmas.ENTRADAS.TEMP][(int)ConfigAlarmas.POSICION_CAMPOS.UNIDAD] = "ºC";
            alarmas[(int)ConfigAlarmas.ENTRADAS.QSTD][(int)ConfigAlarmas.POSICION_CAMPOS.UNIDAD] = "m³/h";
            alarmas[(int)ConfigAlarmas.ENTRADAS.QACT][(int)ConfigAlarmas.POSICION_CAMPOS.UNIDAD] = "m³/h";
            alarmas[(int)ConfigAlarmas.ENTRADAS.VDIA][(int)ConfigAlarmas.POSICION_CAMPOS.UNIDAD] = "m³";
            alarmas[(int)ConfigAlarmas.ENTRADAS.VHORA][(int)ConfigAlarmas.POSICION_CAMPOS.UNIDAD] =  "m³";

            // agregarEntrada casts all five fields, so every row must have title, minimum,
            // maximum, status and unit set by this point.
            foreach (object[] magnitud in alarmas)
            {
                var.agregarEntrada((string)magnitud[(int)ConfigAlarmas.POSICION_CAMPOS.TITULO], (float)magnitud[(int)ConfigAlarmas.POSICION_CAMPOS.MINIMO], (float)magnitud[(int)ConfigAlarmas.POSICION_CAMPOS.MAXIMO], (string)magnitud[(int)ConfigAlarmas.POSICION_CAMPOS.ESTADO], (string)magnitud[(int)ConfigAlarmas.POSICION_CAMPOS.UNIDAD]);
            }
            var.sincronizar();
            return true;
        }

        private bool manejador0x43(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }

        private bool manejador0x50(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if (respuesta[1] != 0x06)
            {
                exito = false;
            }

            return exito;
        }

        private bool manejador0x52(byte f, byte[] respuesta, Correctora c)
        {
            bool exito = true;

            if(respuesta[1] != 0x06)
            {
                exito = false;
            }
            else
            {
                this.syncFuncParams(f);
            }

            return exito;
        }
        #endregion

        /// <summary>
        /// After a function has been resent two or more times, queues a high-priority login; for
        /// example 1 retry does nothing and 2 triggers it. Login itself is excluded, otherwise its
        /// own retries would queue further logins.
        /// </summary>
        private void requestRetries(byte funcion, int retries)
        {
            if (retries >= 2 && funcion != (byte) CodigoFuncion.Login)
            {
                this.ejecutarFuncion((byte)CodigoFuncion.Login, PrioridadEjecucion.Alta, TipoValidTrama.LRC);
            }
        }

        /// <summary>
        /// Marks every parameter of function f as synchronized; it does nothing for a code with no
        /// registered function.
        /// </summary>
        private void syncFuncParams(byte f)
        {
            if (this.existeFuncion(f))
            {
                Funcion func = this.funcion(f);
                foreach (Variable v in func.Parametros)
                {
                    v.sincronizar();
                }
            }
        }
        #endregion
    }
}
