using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using Correctoras.src.core.ModelUCV.Calib;
using Correctoras.src.core.enums;
using Correctoras.src.core.Unidades;
using System.Threading;
using Correctoras.Properties;

namespace Correctoras.src.core
{
    public class UCV_117 : Correctora
    {
        /// <summary>
        /// Tipo de entrada de pulsos que pueden estar configurado en le teledatton ucv117.
        /// </summary>
        public enum TipoEntradaPulsos { AltaFrecuencia = 0, BajaFrecuencia = 1, Ninguna = 2 };

        /// <summary>
        /// Cantidad de registros diarios que mantiene el UCV.
        /// </summary>
        public const int CantidadRegHistDiarios = 120;
        /// <summary>
        /// Cantidad de registros horarios que mantiene el UCV.
        /// </summary>
        public const int CantidadRegHistHorarios = 2880;
        
        protected Secuencia secDescargar;
        private bool temperaturaCongelada;
        private bool presionCongelada;
        protected bool presionAuxCongelada;
        protected Reporte rpAudit;
        protected bool primerLogin;
        protected VariableLista auditAlarmas;
        protected VariableLista auditEventos;

        /// <summary>
        /// Divide un valor en porciones, de mayor a menor, devolviendo el índice de la porción usada en cada paso.
        /// </summary>
        /// <param name="valor">Valor a dividir.</param>
        /// <param name="porciones">Porciones disponibles.</param>
        /// <returns>Índices de las porciones utilizadas.</returns>
        public static int[] dividirEntre(int valor, Byte[] porciones)
        {
            // Indices refer to positions in porciones, not to the portion values themselves.
            List<int> indices = new List<int>();
            // valor ≤ 0 returns an empty array.
            if (valor > 0)
            {
                for (int i = 0; i < porciones.Length; i++)
                {
                    // porciones must not contain 0, or this division throws DivideByZeroException.
                    // With {12,4,1} and valor 30, this runs 2×12, then 1×4, then 2×1.
                    int veces = valor / porciones[i];
                    for (int j = 0; j < veces; j++)
                        indices.Add(i);
                    // The remainder passes to the next portion. If the last portion is not 1, a
                    // leftover smaller than it is dropped.
                    valor %= porciones[i];
                }
            }
            return indices.ToArray();
        }

        public event Secuencia.Progreso ProgresHistDiario;     
        public event Secuencia.Progreso ProgresHistHorario;     
       
        /// <summary>
        /// Evento que salta antes de comenzar la descarga de históricos.
        /// </summary>
        public event Correctora.EventoDeHistorico OnInicioDescarga;
        /// <summary>
        /// Evento que salta cuando se cancela una descarga de históricos.
        /// </summary>
        public event Correctora.EventoDeHistorico OnCancelarDescargaHistorico;
        /// <summary>
        /// Evento que salta cuando se completa la descarga de los históricos.
        /// </summary>
        public event Correctora.EventoDeHistorico OnFinDescargaHistorico;

        /// <summary>
        /// Comienzo de la generación de un reporte auditable.
        /// </summary>
        public event Correctora.ComienzoReporteAuditable OnComienzoAuditable;
        /// <summary>
        /// Error al generar el reporte auditable.
        /// </summary>
        public event Correctora.ErrorReporteAuditable OnErrorAuditable;
        /// <summary>
        /// Generación finalizada del reporte auditable.
        /// </summary>
        public event Correctora.FinReporteAuditable OnFinAuditable;

        /// <summary>
        /// Evento que salta cuando es el primer login exitoso desde que se comenzó con la comunicación.
        /// </summary>
        public event Correctora.PrimerLogin OnPrimerLogin;

        /// <summary>
        /// Contructor de la corrector UCV-117.
        /// </summary>
        /// <param name="com">Número del puerto.</param>
        /// <param name="baudRate">Velocidad de transmisión de datos en el puerto.</param>
        /// <param name="dataBit">Bits de datos transmitido en el puerto.</param>
        /// <param name="parity">Paridad utilizada en el puerto.</param>
        /// <param name="stop">Bit de stop utilizado en el puerto.</param>
        /// <param name="trabajarSinConexion">Si es true indica que no se conectará con el puerto al momento de crear el objeto.</param>
        /// <param name="valTipo">Tipo de validación de trama utilizado por el objeto.</param>
        public UCV_117(string com, int baudRate, int dataBit, Parity parity, StopBits stop, bool trabajarSinConexion, TipoValidTrama valTipo = TipoValidTrama.LRC) :
            base(com,  baudRate,  dataBit,  parity,  stop,  trabajarSinConexion, valTipo)
        {
            this.Nombre = "UCV-117";
            // Both lists are set to null before agregarVariables, which creates them in
            // agregarAlarmasEventos. If these assignments moved after that call, the lists would
            // stay null and reporteAuditable would throw.
            this.auditEventos = null;
            this.auditAlarmas = null;
            // Variables must exist before agregarFunciones, because function parameters are looked
            // up from them. Functions and groups must exist before asignarDescargaEnviarAGrupos.
            this.agregarVariables();
            this.agregarFunciones();
            this.asignarDescargaEnviarAGrupos();
            this.secDescargar = null;
            // Values are in milliseconds: writes allow 10 s and reads allow 2 s.
            this.TimeOutEscritura = 10 * 1000;
            this.TimeOutLectura = 2 * 1000;
            this.temperaturaCongelada = false;
            this.presionCongelada = false;
            this.rpAudit = null;
            this.primerLogin = true;
            // requestRetries re-sends the login when a function keeps needing retries.
            this.OnRequestRetry += new RequestResent(this.requestRetries);
        }

        /// <summary>
        /// Destructor de la clase UCV_117.
        /// </summary>
        ~UCV_117() { if (this.secDescargar != null) this.secDescargar.Cancelar(); }
        
        /// <summary>
        /// Desconecta del puerto COM del UCV-117.
        /// </summary>
        public override void desconectar()
        {
            // Resets the flag so the next successful login raises OnPrimerLogin again.
            base.desconectar();
            this.primerLogin = true;
        }

        #region METODOS VIRTUALES

        /// <summary>
        /// Realiza el login al UCV-117.
        /// </summary>
        /// <param name="password">Cadena de caracteres de hasta 8 caracteres que representan la contraseña.</param>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public override void login(String password, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            // Function 1 carries the password variable as its only parameter, so the value must be
            // set before the function runs.
            VariableSimple vP = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Contraseña");
            vP.Dato = password;
            vP.sincronizar();
            this.ejecutarFuncion(1, valTipo);
        }

        /// <summary>
        /// Número que define la versión mayor del control.
        /// </summary>
        /// <returns></returns>
        public override int major()
        {
            return 1;
        }

        /// <summary>
        /// Número que define la versión menor del control.
        /// </summary>
        /// <returns></returns>
        public override int minor()
        {
            return 0;
        }

        /// <summary>
        /// Número que define el número de builder del control.
        /// </summary>
        /// <returns></returns>
        public override int build()
        {
            return 2;
        }

        /// <summary>
        /// Número que define la revisión del builder del control.
        /// </summary>
        /// <returns></returns>
        public override int revision()
        {
            return 3;
        }

        /// <summary>
        /// Evento que se dispara el siguiente login luego de ocurrido el objeto.
        /// </summary>
        protected virtual void InvokeOnPrimerLogin()
        {
            if (this.OnPrimerLogin != null)
                this.OnPrimerLogin(this);
        }
        #endregion METODOS VIRTUALES

        #region VARIABLES

        /// <summary>
        /// Tipo de entrada de pulsos que posee la corrector UCV-117.
        /// </summary>
        public TipoEntradaPulsos EntradaPulsos
        {
            get
            {
                TipoEntradaPulsos rv = TipoEntradaPulsos.Ninguna;
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Medidor", "Entrada de pulsos");
                // 255 means high frequency. Any other stored byte means low frequency. With
                // nothing read yet, the result is Ninguna.
                if (!var.EsNuloDato)
                    rv = ((Byte)var.Dato == 255) ? TipoEntradaPulsos.AltaFrecuencia : TipoEntradaPulsos.BajaFrecuencia;
                return rv;
            }
        }

        /// <summary>
        /// Forzar la normalización de los datos de cromatografía.
        /// </summary>
        public override void forzarNormalizacion()
        {
            // Always throws; this class has no normalization.
            throw new InvalidProgramException();
        }

        /// <summary>
        /// Normalizar la composición por método de metano.
        /// </summary>
        public override void normalizarPorMetano()
        {
            // Always throws, like forzarNormalizacion.
            throw new InvalidProgramException();
        }

        /// <summary>
        /// Valor sin normalizar.
        /// </summary>
        public override float noNormalizado()
        {
            float rv = 0;
            // Sums all chromatography percentages. The (float) unboxing throws if any value has
            // not been read yet.
            foreach (VariableSimple var in grupo("Composición de gas", "Cromatografía").Variables)
                rv += (float)var.Dato;
            return rv;
        }

        /// <summary>
        /// Grupo de variables de cromatografía.
        /// </summary>
        public override Grupo cromatografia()
        {
            return this.grupo("Composición de gas", "Cromatografía");
        }

        /// <summary>
        /// Contraseña de la correctora.
        /// </summary>
        public String Password
        {
            set
            {
                ((VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Contraseña")).Dato = value;
            }
            get
            {
                String pass = "";
                VariableSimple var = ((VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Contraseña"));
                // Returns "" until a password has been read or set.
                if (var.Dato != null)
                    pass = (String)var.Dato;
                return pass;
            }
        }

        /// <summary>
        /// La configuración de alarmas del UCV.
        /// </summary>
        public ConfigAlarmas ConfiguracionAlarmas
        {
            get
            {
                return (ConfigAlarmas)this.variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas");
            }
        }

        /// <summary>
        /// La presión atmosférica en bar.
        /// </summary>
        public virtual VariableSimple PresionAtmosferica
        {
            get
            {
                return (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica");
            }
        }

        /// <summary>
        /// La presion base en bar.
        /// </summary>
        public virtual VariableSimple PresionBase
        {
            get
            {
                return (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base");
            }
        }

        /// <summary>
        /// La temperatura base en °C.
        /// </summary>
        public virtual VariableSimple TemperaturaBase
        {
            get { return (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base"); }
        }

        /// <summary>
        /// La hora de contrato.
        /// </summary>
        public VariableSimple HoraContrato
        {
            get { return (VariableSimple)this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"); }
        }

        /// <summary>
        /// El factor en p/m^3.
        /// </summary>
        public virtual VariableSimple KFactor
        {
            get { return (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Factor de corrección"); }
        }

        /// <summary>
        /// El preset de pulsos en m^3.
        /// </summary>
        public VariableSimple PresetPulsos
        {
            get { return (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos"); }
        }

        /// <summary>
        /// Tipo de turbina del medidor.
        /// </summary>
        public String TipoTurbina
        {
            get
            {
                VariableSimple var = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos");
                return var.interpretar(var.Dato);
            }
        }

        /// <summary>
        /// El ID de la correctora.
        /// </summary>
        public String ID
        {
            get { return (String)((VariableSimple)this.variable("Cálculo y Sistema", "ID", "Identificación")).Dato; }
        }

        /// <summary>
        /// Fecha correctora.
        /// </summary>
        public override float fecha()
        {
            // Throws until the date has been read, because Dato is unboxed as float.
            return (float)variableSimple("Calendario", "Fecha y hora", "Fecha correctora").Dato;
        }

        /// <summary>
        /// Cambiar la fecha correctora.
        /// </summary>
        public override void cambiarFecha(float f)
        {
            // Only validates and stores the value locally. escribirFechaHora sends it with
            // function 14.
            if (!Utilidades.esValidaFecha(f))
                throw new ArgumentException();

            variableSimple("Calendario", "Fecha y hora", "Fecha correctora").Dato = f;
        }

        /// <summary>
        /// Hora correctora.
        /// </summary>
        public override float hora()
        {
            return (float)variableSimple("Calendario", "Fecha y hora", "Hora correctora").Dato;
        }

        /// <summary>
        /// Cambiar la hora correctora.
        /// </summary>
        public override void cambiarHora(float f)
        {
            // As with the date, the hour is stored locally until function 14 is sent.
            if (!Utilidades.esValidaTiempo(f))
                throw new ArgumentException();

            variableSimple("Calendario", "Fecha y hora", "Hora correctora").Dato = f;
        }

        /// <summary>
        /// Firmware de la correctora.
        /// </summary>
        public override float firmware()
        {
            float rv = 0;
            VariableSimple var = (VariableSimple)variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware");
            if (var.Dato != null)
                rv = (float)var.Dato;
            return rv;
        }

        /// <summary>
        /// Fecha y hora correctora.
        /// </summary>
        public override DateTime fechaHora()
        {
            DateTime rv = DateTime.Now;
            VariableSimple vHora = variableSimple("Calendario", "Fecha y hora", "Hora correctora");
            VariableSimple vFecha = variableSimple("Calendario", "Fecha y hora", "Fecha correctora");
            // If either stored value is invalid, the PC's current time is returned, so reports can
            // show PC time in the device fields.
            if (Utilidades.esValidaFecha((float)vFecha.Dato) &&
                Utilidades.esValidaTiempo((float)vHora.Dato))
                rv = Utilidades.convertirFechaHora2DateTime((float)vFecha.Dato, (float)vHora.Dato);
            return rv;
        }

        /// <summary>
        /// Página de Eventos del UCV
        /// </summary>
        public short PaginaEventos
        {
            get
            {
                short rv = 0;
                // Returns 0 before any event page has been stored.
                VariableSimple vp = (VariableSimple)variable("Eventos y alarmas", "Internas", "Evento_puntero");
                if (vp.Dato != null)
                    rv = (short)vp.Dato;
                return rv;
            }
        }

        /// <summary>
        /// Página de Alarmas del UCV
        /// </summary>
        public short PaginaAlarmas
        {
            get
            {
                short rv = 0;
                VariableSimple vp = (VariableSimple)variable("Eventos y alarmas", "Internas", "Alaram_puntero");
                if (vp.Dato != null)
                    rv = (short)vp.Dato;
                return rv;
            }
        }

        #endregion VARIABLES

        #region REPORTE_AUDITABLE

        /// <summary>
        /// Determina si se está cargando el reporte auditable.
        /// </summary>
        public bool HaciendoReporteAuditable
        {
            get
            {
                bool rv = false;
                // False before the first report exists. True while the latest report has not
                // finished.
                if (this.rpAudit != null)
                    rv = !this.rpAudit.Terminado;
                return rv;
            }
        }

        /// <summary>
        /// Comienza la generación de un reporte auditable de la correctora.
        /// </summary>
        public virtual Reporte reporteAuditable()
        {
            /* limpia si quedaron eventos y alarmas cargadas */
            auditAlarmas.BorrarTodasEntradas();
            auditEventos.BorrarTodasEntradas();

            // Only alarm and event pages read after this point reach the report, since handlers
            // 0x2C and 0x29 append to the audit lists.
            Reporte rv = new Reporte(Properties.Resources.UCV_reporteAuditable);
            rv.OnComienzo += new ReporteComienzo(reporteAuditComienzo);
            rv.OnError += new ReporteError(reporteAuditError);
            rv.OnFinal += new ReporteFin(reporteAuditFin);
            // Lines go to r.Salida, which the caller must set before confeccionar runs.
            rv.OnNuevaLinea += new ReporteNuevaLinea(reporteConfigNuevaLinea);

            // A new call replaces the tracked report.
            this.rpAudit = rv;
            return rv;
        }

        /// <summary>
        /// Confecciona un reporte auditable. Debe llamarse y pasarle como parámetro el reporte generado por la función reporteAuditable().
        /// </summary>
        /// <param name="r">Reporte a confeccionar.</param>
        public virtual void confeccionarAuditable(Reporte r)
        {           
            // The header and first section are always filled. The other sections depend on the
            // report's print flags.
            this.confeccionarEncabezado(r);
            this.confeccionarPrimeraSeccion(r);
            if (r.esImprimible("configuracion"))
            {
                this.confeccionarVariableDisplay(r);
                this.confeccionarRegistroActual(r);
                this.confeccionarHorarios(r);
                this.confeccionarDiarios(r);
                this.confeccionarTotalizados(r);
                this.confeccionarCalbTemp(r);
                this.confeccionarCalbPress(r);
                this.confeccionarSalidasDigitales(r);
                this.confeccionarAlarmas(r);
                this.confeccionarCromatografia(r);
            }
            if (r.esImprimible("alarmas"))
                this.confeccionarListaAlarmas(r);
            if (r.esImprimible("eventos"))
                this.confeccionarListaEventos(r);
            if (r.esImprimible("historicos_diarios"))
                this.confeccionarHistoricosDiarios(r);
            if (r.esImprimible("historicos_horarios"))
                this.confeccionarHistoricosHorarios(r);
            // Must come last, after every variable and list has been filled.
            r.confeccionar();
        }

        /// <summary>
        /// Confecciona la información del encabezado del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarEncabezado(Reporte r)
        {
            r.cambiarValorVariable("pc_fecha", String.Format("{0:dd/MM/yyyy}", DateTime.Now));
            r.cambiarValorVariable("pc_hora", String.Format("{0:HH:mm:ss}", DateTime.Now));
            // fechaHora uses the stored device date and hour, meaning the last values read or set,
            // not a fresh reading.
            r.cambiarValorVariable("ucv_fecha", String.Format("{0:dd/MM/yyyy}", this.fechaHora()));
            r.cambiarValorVariable("ucv_hora", String.Format("{0:HH:mm:ss}", this.fechaHora()));
            r.cambiarValorVariable("ucv_firmware", this.firmware());
        }

        /// <summary>
        /// Confecciona la primera sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarPrimeraSeccion(Reporte r)
        {
            r.cambiarValorVariable("pres_atmos", this.PresionAtmosferica.Dato);
            r.cambiarValorVariable("pres_atmos_u", this.PresionAtmosferica.Unidad);
            r.cambiarValorVariable("pres_base", this.PresionBase.Dato);
            r.cambiarValorVariable("pres_base_u", this.PresionBase.Unidad);
            r.cambiarValorVariable("temp_base", this.TemperaturaBase.Dato);
            r.cambiarValorVariable("temp_base_u", this.TemperaturaBase.Unidad);
            // The hour is formatted with two digits, so 6 becomes "06:00".
            r.cambiarValorVariable("hcontrato", String.Format("{0:00}", this.HoraContrato.Dato) + ":00");
            r.cambiarValorVariable("kf", this.KFactor.Dato);
            r.cambiarValorVariable("kf_u", this.KFactor.Unidad);
            r.cambiarValorVariable("preset_pulso", this.PresetPulsos.Dato);
            r.cambiarValorVariable("preset_pulso_u", this.PresetPulsos.Unidad);
            r.cambiarValorVariable("tipo_turbina", this.TipoTurbina);
            r.cambiarValorVariable("fecha", String.Format("{0:dd/MM/yyyy}", fechaHora()));
            r.cambiarValorVariable("hora", String.Format("{0:HH:mm:ss}", fechaHora()));
            r.cambiarValorVariable("id", this.ID);
        }

        /// <summary>
        /// Confecciona la 3era sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarVariableDisplay(Reporte r)
        {
            VariableSimple v;
            // PANTALLA DISPLAY
            v = (VariableSimple)variable("Display", "Variables", "Caudal instantáneo corregido");
            r.cambiarValorVariable("dp_caudal_inst_corregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Caudal instantáneo sin corregir");
            r.cambiarValorVariable("dp_caudal_inst_scorregir", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen diario corregido");
            r.cambiarValorVariable("dp_caudal_diario_corregir", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen diario sin corregir");
            r.cambiarValorVariable("dp_caudal_diario_scorregir", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen ayer corregido");
            r.cambiarValorVariable("dp_vayer_corregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen ayer sin corregir");
            r.cambiarValorVariable("dp_vayer_scorregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen totalizado corregido");
            r.cambiarValorVariable("dp_vtotalizado_corregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen totalizado sin corregir");
            r.cambiarValorVariable("dp_vtotalizado_scorregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen totalizado mes corregido");
            r.cambiarValorVariable("dp_vtotalizado_mes_corregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen totalizado mes sin corregir");
            r.cambiarValorVariable("dp_vtotalizado_mes_scorregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen proyectado corregido");
            r.cambiarValorVariable("dp_vproyectado_corregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Volumen proyectado sin corregir");
            r.cambiarValorVariable("dp_vproyectado_scorregido", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Presión");
            r.cambiarValorVariable("dp_presion", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Temperatura");
            r.cambiarValorVariable("dp_temperatura", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Poder calorífico");
            r.cambiarValorVariable("dp_poder_calorifico", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Tensión de batería");
            r.cambiarValorVariable("dp_tension_bateria", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Contador mecánico medidor");
            r.cambiarValorVariable("dp_contador_turbina", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Fecha");
            r.cambiarValorVariable("dp_fecha", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Hora");
            r.cambiarValorVariable("dp_hora", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Factor de corrección total");
            r.cambiarValorVariable("dp_fcorrecion", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Factor de presión");
            r.cambiarValorVariable("dp_fpresion", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Factor de temperatura");
            r.cambiarValorVariable("dp_ftemp", v.interpretar(v.Dato));
            v = (VariableSimple)variable("Display", "Variables", "Fpv2");
            r.cambiarValorVariable("dp_fpv2", v.interpretar(v.Dato));
        }

        /// <summary>
        /// Confecciona la 6ta sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarRegistroActual(Reporte r)
        {
            VariableSimple var;
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Presión");
            // Rounded to each variable's Presicion. For example, pressure 1.23456 with Presicion 2
            // becomes 1.23. Every cast throws until function 6 has been read.
            r.cambiarValorVariable("actual_presion", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_presion_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Temperatura");
            r.cambiarValorVariable("actual_temp", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_temp_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Caudal corregido");
            r.cambiarValorVariable("actual_corregido", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_corregido_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Caudal sin corregir");
            r.cambiarValorVariable("actual_sincorregido", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_sincorregido_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Factor de corrección total");
            r.cambiarValorVariable("actual_fcorreccion", Utilidades.round((float)var.Dato, (int)var.Presicion));
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Factor de presión");
            r.cambiarValorVariable("actual_fpresion", Utilidades.round((float)var.Dato, (int)var.Presicion));
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Factor de temperatura");
            r.cambiarValorVariable("actual_ftemp", Utilidades.round((float)var.Dato, (int)var.Presicion));
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Fpv");
            r.cambiarValorVariable("actual_fpv", Utilidades.round((float)var.Dato, (int)var.Presicion));
            var = (VariableSimple)variable("Actuales", "Instantáneos", "HeatVal");
            r.cambiarValorVariable("actual_heatval", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_heatval_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Instantáneos", "SpGr");
            r.cambiarValorVariable("actual_spgr", Utilidades.round((float)var.Dato, (int)var.Presicion));
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Vol. corregido proyectado");
            r.cambiarValorVariable("actual_vol_corregido_proyect", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_vol_corregido_proyect_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Vol. s/corregir proyectado");
            r.cambiarValorVariable("actual_vol_scorregido_proyect", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_vol_scorregido_proyect_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Instantáneos", "Tensión de Batería");
            r.cambiarValorVariable("actual_tension_bat", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("actual_tension_bat_u", var.Unidad);
        }

        /// <summary>
        /// Confecciona la 6ta.2 sección del reporte de configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarHorarios(Reporte r)
        {
            VariableSimple var = (VariableSimple)variable("Actuales", "Acumulado Horario", "Vol. corregido acumulado");
            // The hourly accumulated values come from function 6 as well.
            r.cambiarValorVariable("horario_vstd", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("horario_vstd_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Acumulado Horario", "Vol. s/corregir acumulado");
            r.cambiarValorVariable("horario_vscorregir", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("horario_vscorregir_u", var.Unidad);
        }

        /// <summary>
        /// Confecciona la 6ta.1 sección del reporte de configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarDiarios(Reporte r)
        {
            VariableSimple var = (VariableSimple)variable("Actuales", "Acumulado Diario", "Vol. corregido acumulado");
            r.cambiarValorVariable("diario_vstd", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("diario_vstd_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Acumulado Diario", "Vol. s/corregir acumulado");
            r.cambiarValorVariable("diario_vscorregir", Utilidades.round((float)var.Dato, (int)var.Presicion));
            r.cambiarValorVariable("diario_vscorregir_u", var.Unidad);
        }

        /// <summary>
        /// Confecciona la 6ta.3 sección del reporte de configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarTotalizados(Reporte r)
        {
            VariableSimple var;
            var = (VariableSimple)variable("Actuales", "Totalizados", "Vol. corregido");
            // Passed raw as the UInt32 read by function 6, without rounding.
            r.cambiarValorVariable("tot_corregido", var.Dato);
            r.cambiarValorVariable("tot_corregido_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Totalizados", "Vol. s/corregir");
            r.cambiarValorVariable("tot_scorregido", var.Dato);
            r.cambiarValorVariable("tot_scorregido_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Totalizados", "Vol. corregido mensual");
            r.cambiarValorVariable("tot_corregido_mensual", var.Dato);
            r.cambiarValorVariable("tot_corregido_mensual_u", var.Unidad);
            var = (VariableSimple)variable("Actuales", "Totalizados", "Vol. s/corregir mensual");
            r.cambiarValorVariable("tot_scorregido_mensual", var.Dato);
            r.cambiarValorVariable("tot_scorregido_mensual_u", var.Unidad);
        }

        /// <summary>
        /// Confecciona la 2da sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarCalbTemp(Reporte r)
        {
            Calibracion var = this.CalibracionTemperatura;
            // Width 5, right aligned: 3.14159 becomes " 3.14" and ADC 512 becomes "  512". Indices
            // 0–4 exist because handler 0x11 always adds five points.
            r.cambiarValorVariable("actual_temp_1", String.Format("{0,5:0.00}", var.valor(0)));
            r.cambiarValorVariable("actual_temp_1_u", var.unidad(0));
            r.cambiarValorVariable("actual_temp_1_adc", String.Format("{0,5:0}", var.adc(0)));
            r.cambiarValorVariable("actual_temp_2", String.Format("{0,5:0.00}", var.valor(1)));
            r.cambiarValorVariable("actual_temp_2_u", var.unidad(1));
            r.cambiarValorVariable("actual_temp_2_adc", String.Format("{0,5:0}", var.adc(1)));
            r.cambiarValorVariable("actual_temp_3", String.Format("{0,5:0.00}", var.valor(2)));
            r.cambiarValorVariable("actual_temp_3_u", var.unidad(2));
            r.cambiarValorVariable("actual_temp_3_adc", String.Format("{0,5:0}", var.adc(2)));
            r.cambiarValorVariable("actual_temp_4", String.Format("{0,5:0.00}", var.valor(3)));
            r.cambiarValorVariable("actual_temp_4_u", var.unidad(3));
            r.cambiarValorVariable("actual_temp_4_adc", String.Format("{0,5:0}", var.adc(3)));
            r.cambiarValorVariable("actual_temp_5", String.Format("{0,5:0.00}", var.valor(4)));
            r.cambiarValorVariable("actual_temp_5_u", var.unidad(4));
            r.cambiarValorVariable("actual_temp_5_adc", String.Format("{0,5:0}", var.adc(4)));
        }

        /// <summary>
        /// Confecciona la 3era sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarCalbPress(Reporte r)
        {
            Calibracion var = this.CalibracionPresion;
            // Same five-point layout, filled by handler 0x13.
            r.cambiarValorVariable("actual_pres_1", String.Format("{0,5:0.00}", var.valor(0)));
            r.cambiarValorVariable("actual_pres_1_u", var.unidad(0));
            r.cambiarValorVariable("actual_pres_1_adc", String.Format("{0,5:0}", var.adc(0)));
            r.cambiarValorVariable("actual_pres_2", String.Format("{0,5:0.00}", var.valor(1)));
            r.cambiarValorVariable("actual_pres_2_u", var.unidad(1));
            r.cambiarValorVariable("actual_pres_2_adc", String.Format("{0,5:0}", var.adc(1)));
            r.cambiarValorVariable("actual_pres_3", String.Format("{0,5:0.00}", var.valor(2)));
            r.cambiarValorVariable("actual_pres_3_u", var.unidad(2));
            r.cambiarValorVariable("actual_pres_3_adc", String.Format("{0,5:0}", var.adc(2)));
            r.cambiarValorVariable("actual_pres_4", String.Format("{0,5:0.00}", var.valor(3)));
            r.cambiarValorVariable("actual_pres_4_u", var.unidad(3));
            r.cambiarValorVariable("actual_pres_4_adc", String.Format("{0,5:0}", var.adc(3)));
            r.cambiarValorVariable("actual_pres_5", String.Format("{0,5:0.00}", var.valor(4)));
            r.cambiarValorVariable("actual_pres_5_u", var.unidad(4));
            r.cambiarValorVariable("actual_pres_5_adc", String.Format("{0,5:0}", var.adc(4)));
        }

        /// <summary>
        /// Confecciona la 5ta sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarSalidasDigitales(Reporte r)
        {
            VariableSimple varVorlumen;
            VariableSimple varDuracion;
            varVorlumen = this.variableSimple("Salidas Digitales", "Corregido", "Volumen");
            varDuracion = this.variableSimple("Salidas Digitales", "Corregido", "Duración");
            r.cambiarValorVariable("sd_corregir", String.Format("{0,9:0.00}", varVorlumen.Dato));
            // Unidad is a string, so the numeric format "0.00" has no effect; only the width 9
            // pads it.
            r.cambiarValorVariable("sd_unidad_caudal", String.Format("{0,9:0.00}", varVorlumen.Unidad));
            r.cambiarValorVariable("sd_dur", String.Format("{0,9:0.00}", varDuracion.Dato));
            r.cambiarValorVariable("sd_unidad_dur", String.Format("{0,9:0.00}", varDuracion.Unidad));
            varVorlumen = this.variableSimple("Salidas Digitales", "No corregido", "Volumen");
            varDuracion = this.variableSimple("Salidas Digitales", "No corregido", "Duración");
            r.cambiarValorVariable("sd_scorregir", String.Format("{0,9:0.00}", varVorlumen.Dato));
            r.cambiarValorVariable("sd_sdur", String.Format("{0,9:0.00}", varDuracion.Dato));
        }

        /// <summary>
        /// Confecciona la 6ta sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarAlarmas(Reporte r)
        {
            ConfigAlarmas var = (ConfigAlarmas)variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas");
            // Indices 0–5 follow the row order built in manejador0x42.
            r.cambiarValorVariable("confa_mag1", Utilidades.fixedLength(var.magnitud(0), 15));
            r.cambiarValorVariable("confa_mag1_min", String.Format("{0,8:0.00}", var.minimo(0)));
            r.cambiarValorVariable("confa_mag1_max", String.Format("{0,8:0.00}", var.maximo(0)));
            r.cambiarValorVariable("confa_mag1_estado", Utilidades.fixedLength(var.estado(0), 37));
            r.cambiarValorVariable("confa_mag1_u", var.unidad(0));
            r.cambiarValorVariable("confa_mag2", Utilidades.fixedLength(var.magnitud(1), 15));
            r.cambiarValorVariable("confa_mag2_min", String.Format("{0,8:0.00}", var.minimo(1)));
            r.cambiarValorVariable("confa_mag2_max", String.Format("{0,8:0.00}", var.maximo(1)));
            r.cambiarValorVariable("confa_mag2_estado", Utilidades.fixedLength(var.estado(1), 37));
            r.cambiarValorVariable("confa_mag2_u", var.unidad(1));
            r.cambiarValorVariable("confa_mag3", Utilidades.fixedLength(var.magnitud(2), 15));
            r.cambiarValorVariable("confa_mag3_min", String.Format("{0,8:0.00}", var.minimo(2)));
            r.cambiarValorVariable("confa_mag3_max", String.Format("{0,8:0.00}", var.maximo(2)));
            r.cambiarValorVariable("confa_mag3_estado", Utilidades.fixedLength(var.estado(2), 37));
            r.cambiarValorVariable("confa_mag3_u", var.unidad(2));
            r.cambiarValorVariable("confa_mag4", Utilidades.fixedLength(var.magnitud(3), 15));
            r.cambiarValorVariable("confa_mag4_min", String.Format("{0,8:0.00}", var.minimo(3)));
            r.cambiarValorVariable("confa_mag4_max", String.Format("{0,8:0.00}", var.maximo(3)));
            r.cambiarValorVariable("confa_mag4_estado", Utilidades.fixedLength(var.estado(3), 37));
            r.cambiarValorVariable("confa_mag4_u", var.unidad(3));
            r.cambiarValorVariable("confa_mag5", Utilidades.fixedLength(var.magnitud(4), 15));
            r.cambiarValorVariable("confa_mag5_min", String.Format("{0,8:0.00}", var.minimo(4)));
            r.cambiarValorVariable("confa_mag5_max", String.Format("{0,8:0.00}", var.maximo(4)));
            r.cambiarValorVariable("confa_mag5_estado", Utilidades.fixedLength(var.estado(4), 37));
            r.cambiarValorVariable("confa_mag5_u", var.unidad(4));
            r.cambiarValorVariable("confa_mag6", Utilidades.fixedLength(var.magnitud(5), 15));
            r.cambiarValorVariable("confa_mag6_min", String.Format("{0,8:0.00}", var.minimo(5)));
            r.cambiarValorVariable("confa_mag6_max", String.Format("{0,8:0.00}", var.maximo(5)));
            r.cambiarValorVariable("confa_mag6_estado", Utilidades.fixedLength(var.estado(5), 37));
            r.cambiarValorVariable("confa_mag6_u", var.unidad(5));
        }

        /// <summary>
        /// Confecciona la 4ta sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarListaAlarmas(Reporte r)
        {
            String dp = ";";
            String val = "";
            // The first row holds the column headers, each followed by ";". Rows without a date
            // are skipped.
            foreach (String col in this.auditAlarmas.Columnas)
                val += col + dp;
            r.agregarValor("ALARMAS_ITEM", val);
            foreach (Object[] o in this.auditAlarmas.Items)
            {
                val = "";
                if (o[0] != null)
                {
                    DateTime d = (DateTime)o[0];
                    // Alarm rows are "date time;description" with no trailing separator. Event
                    // rows end with one. Dates use the current culture's short date and long time.
                    val = d.ToShortDateString() + " " + d.ToLongTimeString() + dp + o[1];
                    r.agregarValor("ALARMAS_ITEM", val);
                }
            }
        }

        /// <summary>
        /// Confecciona la 5ta sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarListaEventos(Reporte r)
        {
            String dp = ";";
            String val = "";
            foreach (String col in this.auditEventos.Columnas)
                val += col + dp;
            r.agregarValor("EVENTOS_ITEM", val);
            foreach (Object[] o in this.auditEventos.Items)
            {
                val = "";
                if (o[0] != null)
                {
                    DateTime d = (DateTime)o[0];
                    String fh = d.ToShortDateString() + " " + d.ToLongTimeString();
                    val += fh + dp;
                    // Columns 1–4 are the type, previous value, new value and description from
                    // manejador0x29.
                    val += o[1].ToString() + dp;
                    val += o[2].ToString() + dp;
                    val += o[3].ToString() + dp;
                    val += o[4].ToString() + dp;
                    r.agregarValor("EVENTOS_ITEM", val);
                }
            }
        }

        /// <summary>
        /// Confecciona la 6ta.4 sección del reporte.
        /// </summary>
        /// <param name="r"></param>
        protected virtual void confeccionarHistoricosDiarios(Reporte r)
        {
            String dp = ";";
            String val = "";
            foreach (String col in this.HistoricoDiarios.Columnas)
                val += col + dp;
            r.agregarValor("HISTORICOSDIARIOS_ITEMS", val);
            foreach (Object[] o in this.HistoricoDiarios.Items)
            {
                val = "";
                // Rows with no valid date in column 1 are left out. Columns 0–14 are written, then
                // any extra ones.
                if (o[1] != null)
                {
                    val += o[0].ToString() + dp;
                    val += o[1].ToString() + dp;
                    val += o[2].ToString() + dp;
                    val += o[3].ToString() + dp;
                    val += o[4].ToString() + dp;
                    val += o[5].ToString() + dp;
                    val += o[6].ToString() + dp;
                    val += o[7].ToString() + dp;
                    val += o[8].ToString() + dp;
                    val += o[9].ToString() + dp;
                    val += o[10].ToString() + dp;
                    val += o[11].ToString() + dp;
                    val += o[12].ToString() + dp;
                    val += o[13].ToString() + dp;
                    val += o[14].ToString() + dp;
                    for (int i = 15; i < o.Length; i++)
                        val += o[i].ToString() + dp;
                    r.agregarValor("HISTORICOSDIARIOS_ITEMS", val);
                }
            }
        }

        /// <summary>
        /// Confecciona la 6ta.5 sección del reporte.
        /// </summary>
        /// <param name="r"></param>
        protected virtual void confeccionarHistoricosHorarios(Reporte r)
        {
            String dp = ";";
            String val = "";
            foreach (String col in this.HistoricoHorarios.Columnas)
                val += col + dp;
            r.agregarValor("HISTORICOSHORARIOS_ITEMS", val);
            foreach (Object[] o in this.HistoricoHorarios.Items)
            {
                val = "";
                // Same rule for hourly rows: undated records are omitted.
                if (o[1] != null)
                {
                    val += o[0].ToString() + dp;
                    val += o[1].ToString() + dp;
                    val += o[2].ToString() + dp;
                    val += o[3].ToString() + dp;
                    val += o[4].ToString() + dp;
                    val += o[5].ToString() + dp;
                    val += o[6].ToString() + dp;
                    val += o[7].ToString() + dp;
                    val += o[8].ToString() + dp;
                    val += o[9].ToString() + dp;
                    val += o[10].ToString() + dp;
                    val += o[11].ToString() + dp;
                    val += o[12].ToString() + dp;
                    val += o[13].ToString() + dp;
                    val += o[14].ToString() + dp;
                    for (int i = 15; i < o.Length; i++)
                        val += o[i].ToString() + dp;
                    r.agregarValor("HISTORICOSHORARIOS_ITEMS", val);
                }
            }
        }

        /// <summary>
        /// Confecciona la 7ma. sección del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarCromatografia(Reporte r)
        {
            VariableSimple vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nitrógeno");
            // Each of the 21 chromatography values is rounded to its Presicion of 4.
            r.cambiarValorVariable("nitrogeno", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("nitrogeno_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO2");
            r.cambiarValorVariable("co2", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("co2_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2S");
            r.cambiarValorVariable("h2s", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("h2s_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2O");
            r.cambiarValorVariable("h2o", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("h2o_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "He");
            r.cambiarValorVariable("he", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("he_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Metano");
            r.cambiarValorVariable("metano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("metano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Etano");
            r.cambiarValorVariable("etano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("etano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Propano");
            r.cambiarValorVariable("propano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("propano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoButano");
            r.cambiarValorVariable("isobutano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("isobutano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Butano");
            r.cambiarValorVariable("nbutano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("nbutano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoPentano");
            r.cambiarValorVariable("isopentano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("isopentano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Pentano");
            r.cambiarValorVariable("npentano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("npentano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Hexano");
            r.cambiarValorVariable("hexano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("hexano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Heptano");
            r.cambiarValorVariable("heptano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("heptano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Octano");
            r.cambiarValorVariable("octano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("octano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nonano");
            r.cambiarValorVariable("nonano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("nonano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Decano");
            r.cambiarValorVariable("decano", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("decano_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "O2");
            r.cambiarValorVariable("o2", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("o2_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO");
            r.cambiarValorVariable("co", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("co_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2");
            r.cambiarValorVariable("h2", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("h2_u", vsN.Unidad);
            vsN = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Ar");
            r.cambiarValorVariable("ar", Utilidades.round((float)vsN.Dato, (int)vsN.Presicion));
            r.cambiarValorVariable("ar_u", vsN.Unidad);
        }
        
        /// <summary>
        /// Eventos que salta al comenzar la generación de un reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void reporteAuditComienzo(Reporte r)
        {
            if (this.OnComienzoAuditable != null)
                this.OnComienzoAuditable(this);
        }

        /// <summary>
        /// Eventos que salta al finalizar de generar el reporte de auditable.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void reporteAuditFin(Reporte r)
        {
            try
            {
                // Salida is closed and dropped. Any error, including Salida already being null, is
                // swallowed so OnFinAuditable is still raised.
                r.Salida.Close();
                r.Salida = null;
            }
            catch (Exception) { }

            if (this.OnFinAuditable != null)
                this.OnFinAuditable(this);
        }

        /// <summary>
        /// Eventos que salta cuando ocurre un error al generar el reporte de configuración.
        /// </summary>
        /// <param name="c">Código de error ocurrido.</param>
        /// <param name="r">Reporte.</param>
        protected virtual void reporteAuditError(ReporteCodigoError c, Reporte r)
        {
            if (this.OnErrorAuditable != null)
                this.OnErrorAuditable(this);
        }

        /// <summary>
        /// Eventos que salta cada vez que se imprime una linea durante la generación reporte de auditable
        /// </summary>
        /// <param name="linea">Datos que se envían hacia el log del reporte de auditable.</param>
        /// <param name="r">Reporte.</param>
        protected virtual void reporteConfigNuevaLinea(String linea, Reporte r)
        {
            // Salida must be set while lines are emitted.
            r.Salida.WriteLine(linea);            
        }

        #endregion REPORTE_AUDITABLE


        #region BANDERAS-COMUNICACIÓN

        /// <summary>
        /// Lee toda la configuración de la correctora.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public override void leerTodaConfiguracion(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            // Only the first two calls use valTipo. The rest always use LRC.
            this.ejecutarFuncion(3, valTipo);
            this.leerConfiguracionAlarmas(valTipo);
            this.leerPuertos(TipoValidTrama.LRC);
            this.leerPunterosDeHistoricos(TipoValidTrama.LRC);
            this.leerFechaHora(TipoValidTrama.LRC);
            this.leerActualesInstantaneos(TipoValidTrama.LRC);
            this.leerPresion(TipoValidTrama.LRC);
            this.leerTemperatura(TipoValidTrama.LRC);
            this.leerCalibTemperatura(TipoValidTrama.LRC);
            this.leerCalibPresion(TipoValidTrama.LRC);
            this.leerConfigDisplay(TipoValidTrama.LRC);
            this.leerSalidasDigitalesACT(TipoValidTrama.LRC);
            this.leerSalidasDigitalesSTD(TipoValidTrama.LRC);
            this.leerCromatografia(TipoValidTrama.LRC);
        }

        /// <summary>
        /// Definir las bases de medidas configuradas en la correctora.
        /// </summary>
        /// <param name="temperatura">La unidad de temperatura base del UCV.</param>
        /// <param name="presion">La unidad de presión base del UCV.</param>
        /// <param name="volumen">La unidad de volumen base del UCV.</param>
        public override void asignarUnidadesBasesDeMedidaConfiguradas(Unidad temperatura, Unidad presion, Unidad volumen)
        {
            this.unidadTempBase = temperatura;
            this.unidadPresionBase = presion;
            this.unidadVolumenBase = volumen;
        }

        /// <summary>
        /// Definir las unidades de medidas actuales configuradas en la correctora.
        /// </summary>
        /// <param name="temperatura">La unidad de temperatura actual del UCV.</param>
        /// <param name="presion">La unidad de presión actual del UCV.</param>
        /// <param name="volumen">La unidad de volumen actual del UCV.</param>
        public override void asignarUnidadesActualesDeMedidaConfiguradas(Unidad temperatura, Unidad presion, Unidad volumen)
        {
            this.unidadTempActual = temperatura;
            this.unidadPresionActual = presion;
            this.unidadVolumenActual = volumen;
        }

        /// <summary>
        /// Escribe toda la configuración en la correctora.
        /// </summary>
        /// <param name="escribirCalibs">Indica si desea escribir la calibración.</param>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public override void escribirTodaConfiguracion(bool escribirCalibs, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            String errorMsg;
            // All checks run before anything is sent. The first failure throws and no function
            // executes.
            if (!this.puedeEscribirMedidor(out errorMsg))
                throw new Exception("Valores de Medidor fuera de rango:" + errorMsg);
            if (!this.puedeEscribirPresionTemperatura(out errorMsg))
                throw new Exception("Valores de Presión y Temperatura fuera de rango:" + errorMsg);
            if (!this.puedeEscribirCromatografia(out errorMsg))
                throw new Exception(errorMsg);
            // Decimal codes: 4 = 0x04 chromatography, 67 = 0x43 alarm settings, 12 = 0x0C port, 14
            // = 0x0E date/time. Each sends the values currently held for its parameters.
            this.ejecutarFuncion(4, this.TimeOutEscritura, valTipo);
            this.ejecutarFuncion(67, this.TimeOutEscritura, valTipo);
            this.ejecutarFuncion(12, this.TimeOutEscritura, valTipo);
            // Date and time go out from the local variables, meaning the last values read or set
            // through cambiarFecha/cambiarHora.
            this.ejecutarFuncion(14, this.TimeOutEscritura, valTipo);
            if (escribirCalibs)
            {
                // 16 = 0x10 and 18 = 0x12 send the temperature and pressure calibration lists.
                this.ejecutarFuncion(16, this.TimeOutEscritura, valTipo);
                this.ejecutarFuncion(18, this.TimeOutEscritura, valTipo);
            }
            // 82 = 0x52 display flags, then 55 = 0x37 and 54 = 0x36 digital outputs, then 2 = 0x02
            // configuration.
            this.ejecutarFuncion(82, this.TimeOutEscritura, valTipo);
            this.ejecutarFuncion(55, this.TimeOutEscritura, valTipo);
            this.ejecutarFuncion(54, this.TimeOutEscritura, valTipo);
            this.ejecutarFuncion(2, this.TimeOutEscritura, valTipo);
            // 83 = 0x53 sends the four local totalized volumes.
            this.ejecutarFuncion(83, this.TimeOutEscritura, valTipo);
        }

        /// <summary>
        /// Escribir la cromatografía en el UCV-117
        /// </summary>
        public void escribirCromatografia()
        {
            // Runs function 4 directly, without the range checks that escribirTodaConfiguracion
            // applies first.
            this.ejecutarFuncion(4, this.TimeOutEscritura, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Valida que se puedan escribir los datos de cromatografía en el dispositivo
        /// </summary>
        /// <param name="errorMsg">Descripción del error</param>
        /// <returns>El permiso para escribir</returns>
        public bool puedeEscribirCromatografia(out String errorMsg)
        {
            bool puedeEscribir = true;
            errorMsg = "Valores de cromatografía fuera de rango:";
            VariableSimple vMetodo = this.variableSimple("Cálculo y Sistema", "Calculo Fpv", "Método de Cálculo Fpv");
            Grupo g = this.cromatografia();
            List<VariableSimple> vs = new List<VariableSimple>();
            // Unboxes Dato as Byte. With method 0, only SPRG, nitrogen and CO2 are checked. Null
            // entries from the as-casts are skipped at the check below.
            if(vMetodo != null && (Byte)vMetodo.Dato == 0)
            {
                vs.Add(g.variable("SPRG") as VariableSimple);
                vs.Add(g.variable("Nitrógeno") as VariableSimple);
                vs.Add(g.variable("CO2") as VariableSimple);
            }
            else
            {
                // For any method other than 0, or when the method variable is absent, every
                // chromatography variable except SPRG is checked.
                foreach (VariableSimple v in g.Variables)
                    if (!v.Nombre.Equals("SPRG"))
                        vs.Add(v);
            }
            foreach (VariableSimple v in vs)
            {
                // Only variables flagged DatoLimitado are range-checked. Each failure adds one
                // line to the message.
                if (v != null && v.DatoLimitado && !v.valorEnRango(v.Dato.ToString()))
                {
                    errorMsg += "\n-" + v.Nombre;
                    puedeEscribir = false;
                }
            }
            // The sum check runs only for method 0 and only if every individual range passed. It
            // replaces the whole message.
            if(puedeEscribir && vMetodo != null && (Byte)vMetodo.Dato == 0 &&
                !this.puedeEscribirNX19())
            {
                puedeEscribir = false;
                errorMsg = "La suma de los valores de cromatografía debe ser menor o igual a 100%.";
            }
            return puedeEscribir;
        }

        /// <summary>
        /// Se fija si se puede escribir la suma de los valores de cromatografía en base a las limitaciones de NX-19
        /// </summary>
        /// <returns>El permiso para escribir</returns>
        public bool puedeEscribirNX19()
        {
            // Returns false when the method variable cannot be found.
            if(this.variableSimple("Cálculo y Sistema", "Calculo Fpv", "Método de Cálculo Fpv") == null)
                return false;
            Grupo g = this.cromatografia();
            List<VariableSimple> vs = new List<VariableSimple>();
            vs.Add(g.variable("Nitrógeno") as VariableSimple);
            vs.Add(g.variable("CO2") as VariableSimple);
            float total = 0;
            foreach (VariableSimple v in vs)
                total += (float)v.Dato;
            // For example, nitrogen 60 and CO2 45 sum to 105, which gives false. Both values must
            // already be stored as floats.
            return total <= 100;
        }

        /// <summary>
        /// Se fija si se puede escribir la variables de presión y temperatura.
        /// </summary>
        /// <param name="errorMsg">Contenedor donde quedará el mensaje de error.</param>
        /// <returns>El permiso para escribir.</returns>
        public virtual bool puedeEscribirPresionTemperatura(out String errorMsg)
        {
            bool puedeEscribir = true;
            errorMsg = "";
            VariableSimple vTempBase = this.variableSimple("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base");
            // Uses the bounds given in agregarCalculoSistema: −10 to 100 for base temperature and
            // 0.5 to 2.0 for base pressure.
            if (!vTempBase.valorEnRango(vTempBase.Dato.ToString()))
            {
                errorMsg += "\n-Temperatura Base.";
                puedeEscribir = false;
            }

            VariableSimple vPresBase = this.variableSimple("Cálculo y Sistema", "Presión y Temperatura", "Presión Base");
            if (!vPresBase.valorEnRango(vPresBase.Dato.ToString()))
            {
                errorMsg += "\n-Presión Base.";
                puedeEscribir = false;
            }

            return puedeEscribir;
        }

        /// <summary>
        /// Se fija si se puede escribir la variable del medidor.
        /// </summary>
        /// <param name="errorMsg">Contenedor donde quedará el mensaje de error.</param>
        /// <returns>El permiso para escribir.</returns>
        public virtual bool puedeEscribirMedidor(out String errorMsg)
        {
            bool puedeEscribir = true;
            errorMsg = "";
            VariableSimple kf = this.variableSimple("Cálculo y Sistema", "Medidor", "Factor de corrección");
            // Dato must not be null here, because ToString is called on it.
            if (!kf.valorEnRango(kf.Dato.ToString()))
            {
                errorMsg += "\n-Factor de corrección.";
                puedeEscribir = false;
            }
            return puedeEscribir;
        }

        /// <summary>
        /// Lee la página de cromatografía.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerCromatografia(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(5, valTipo);
        }

        /// <summary>
        /// Lee las variables instantáneas.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerActualesInstantaneos(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(6, valTipo);
        }

        /// <summary>
        /// Lee el grupo de variables de temperatura.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerTemperatura(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(7, valTipo);
        }

        /// <summary>
        /// Lee el grupo de variables de presión.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerPresion(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(8, valTipo);
        }

        /// <summary>
        /// Lee el grupo de variables de fecha y hora.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerFechaHora(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(15, valTipo);
        }

        /// <summary>
        /// Escribe el grupo de variables de fecha y hora.
        /// </summary>
        public void escribirFechaHora()
        {
            // 14 = 0x0E sends hour then date from the local values.
            this.ejecutarFuncion(14, this.TipoValidacionTrama);
        }
        
        /// <summary>
        /// Lee el grupo de variables telemétricas.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerPuertos(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(13, valTipo);
        }

        /// <summary>
        /// Escribe el grupo de variables telemétricas.
        /// </summary>
        public void enviarPuerto()
        {
            // 12 = 0x0C sends the eight port settings.
            this.ejecutarFuncion(12, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Lee la página que contiene las variables del display.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerConfigDisplay(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(81, valTipo);
        }

        /// <summary>
        /// Envía la página de variables del display.
        /// </summary>
        public void enviarConfigDisplay()
        {
            // 82 = 0x52 sends the 23 display flags.
            this.ejecutarFuncion(82, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Lee la página que contiene las salidas digitales del STD.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerSalidasDigitalesSTD(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(48, valTipo);
        }

        /// <summary>
        /// Escribe las salidas digitales del STD.
        /// </summary>
        public void escribirSalidaDigitalesSTD()
        {
            // 54 = 0x36 sends the "Corregido" volume and duration.
            this.ejecutarFuncion(54, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Lee la página que contiene las salidas digitales del ACT.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public void leerSalidasDigitalesACT(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(49, valTipo);
        }

        /// <summary>
        /// Escribe las salidas digitales del ACT.
        /// </summary>
        public void escribirSalidaDigitalesACT()
        {
            // 55 = 0x37 sends the "No corregido" volume and duration.
            this.ejecutarFuncion(55, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Reinica los datos que son totalizados en la correctora.
        /// </summary>
        public void resetTotalizados()
        {
            // 80 = 0x50 carries no parameters.
            this.ejecutarFuncion(80, this.TipoValidacionTrama);
        }
        #endregion BANDERAS-COMUNICACIÓN

        #region ALARMAS_Y_EVENTOS

        /// <summary>
        /// Refrescar la página actual de alarmas.
        /// </summary>
        public virtual void refrescarUltimasAlarmas()
        {
            // Re-reads the page the pointer currently holds; this is 0 when nothing is stored yet.
            Int16 pagina = this.PaginaAlarmas;
            this.leerAlarmas(pagina);
        }

        /// <summary>
        /// Lee una página de alarmas.
        /// </summary>
        /// <param name="pagina">Número de página a leer.</param>
        public virtual void leerAlarmas(Int16 pagina)
        {
            ((VariableSimple)this.variable("Eventos y alarmas", "Internas", "Alaram_puntero")).Dato = pagina;
            // The page goes into Alaram_puntero before the call because function 44 (0x2C) carries
            // it as its parameter.
            this.ejecutarFuncion(44, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Lista de alarmas.
        /// </summary>
        public VariableLista Alarmas
        {
            get { return this.variable("Eventos y alarmas", "Alarmas", "Alarmas") as VariableLista; }
        }

        /// <summary>
        /// Refrescar la página actual de eventos.
        /// </summary>
        public virtual void refrescarUltimosEventos()
        {
            Int16 pagina = this.PaginaEventos;
            this.leerEventos(pagina);
        }

        /// <summary>
        /// Lee una página de eventos.
        /// </summary>
        /// <param name="pagina">Número de página a leer.</param>
        public virtual void leerEventos(Int16 pagina)
        {
            ((VariableSimple)this.variable("Eventos y alarmas", "Internas", "Evento_puntero")).Dato = pagina;
            // Evento_puntero must hold the page before function 41 (0x29) is sent, since it is
            // that function's parameter.
            this.ejecutarFuncion(41, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Lista de eventos.
        /// </summary>
        public VariableLista Eventos
        {
            get { return this.variable("Eventos y alarmas", "Eventos", "Eventos") as VariableLista; }
        }

        /// <summary>
        /// Escribe la configuración de alarmas.
        /// </summary>
        public virtual void enviarConfigAlarmas()
        {
            this.ejecutarFuncion(67, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Lee la configuración de alarmas.
        /// </summary>
        public virtual void leerConfiguracionAlarmas(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(66, valTipo);
        }

        /// <summary>
        /// Última página leída de la lista de eventos.
        /// </summary>
        public virtual Int16 ultimaPaginaLeidaDeEventos
        {
            // Throws when nothing is stored yet, unlike PaginaEventos, which returns 0.
            get { return (Int16)((VariableSimple)this.variable("Eventos y alarmas", "Internas", "Evento_puntero")).Dato; }
        }

        /// <summary>
        /// Última página leída de la lista de alarmas.
        /// </summary>
        public virtual Int16 ultimaPaginaLeidaDeAlarmas
        {
            // Same as above: the cast throws if no alarm page has been stored.
            get { return (Int16)((VariableSimple)this.variable("Eventos y alarmas", "Internas", "Alaram_puntero")).Dato; }
        }
        #endregion ALARMAS_Y_EVENTOS

        #region HISTORICOS

        /// <summary>
        /// Históricos diarios.
        /// </summary>
        public VariableLista HistoricoDiarios
        {
            get { return (VariableLista)this.variable("Históricos", "Diarios", "Diarios"); }
        }

        /// <summary>
        /// Históricos horarios.
        /// </summary>
        public VariableLista HistoricoHorarios
        {
            get { return (VariableLista)this.variable("Históricos", "Horarios", "Horarios"); }
        }

        /// <summary>
        /// Lee los punteros de los históricos.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public virtual void leerPunterosDeHistoricos(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(9, valTipo);
        }

        /// <summary>
        /// Lee un rango de históricos diarios.
        /// </summary>
        /// <param name="desde">Primero registro diario a leer.</param>
        /// <param name="hasta">Último registro diario a leer.</param>
        /// <returns>True si la solicitud de lectura es correcta, de lo contrario false.</returns>
        public override bool leerRegistrosHistoricosDiarios(short desde, short hasta)
        {
            bool r = true;

            // Calcular cantidad de leeríos a realizar.
            int cant = hasta - desde + 1;
            List<Byte> secuencia = new List<Byte>();
            // When hasta is more than one below desde, cant is negative and the method returns
            // false. The list is still cleared below, and an empty sequence is still run. When
            // hasta = desde − 1, cant is 0 and the method returns true with an empty sequence.
            if (cant < 0)
                r = false;
            if (cant > 0)
            {
                Byte[] pasos = { 12, 4, 1 };
                Byte[] funciones = { (Byte)74, (Byte)42, (Byte)10 };
                // Greedy split of cant into 12-, 4- and 1-record requests. For cant = 30 the
                // indices are [0,0,1,2,2], which gives functions 74,74,42,10,10
                // (0x4A,0x4A,0x2A,0x0A,0x0A) and covers 12 + 12 + 4 + 1 + 1 = 30 records.
                int[] difs = UCV_117.dividirEntre(cant, pasos);
                for (int i = 0; i < difs.Length; i++)
                    secuencia.Add(funciones[difs[i]]);
            }
            
            // Calcular secuencia.            
            this.HistoricoDiarios.BorrarTodasEntradas();
            this.regHistoricoDiarioDesde = desde;
            this.regHistoricoDiarioHasta = hasta;
            // Setting the pointer to desde before Ejecutar makes the first request start at desde.
            // Handlers 0x0A, 0x2A and 0x4A then advance it by 1, 4 or 12 after each response.
            this.regHistoricoDiarioUltimo = desde;
            this.secDescargar = new Secuencia(secuencia.ToArray(), this);
            // += copies the event's current delegate. Handlers added to ProgresHistDiario after
            // this call do not receive progress from this sequence.
            this.secDescargar.InfoProgreso += this.ProgresHistDiario;
            this.secDescargar.EnInicio += new Secuencia.Iniciada(this.InicioDescarga);
            this.secDescargar.EnFinal += new Secuencia.Finalizada(this.FinDescarga);
            this.secDescargar.EnCancelada += new Secuencia.Cancelada(this.DescargaCancelada);
            this.secDescargar.Ejecutar(this.TipoValidacionTrama);
            return r;
        }

        /// <summary>
        /// Lee un rango de históricos horarios.
        /// </summary>
        /// <param name="desde">Primero registro horario a leer.</param>
        /// <param name="hasta">Último registro horario a leer.</param>
        /// <returns>True si la solicitud de lectura es correcta, de lo contrario false.</returns>
        public override bool leerRegistrosHistoricosHorarios(short desde, short hasta)
        {
            bool r = true;

            // Calcular cantidad de leeríos a realizar.
            int cant = hasta - desde + 1;
            List<Byte> secuencia = new List<Byte>();
            // Same handling as the daily range: a negative count gives false, but the list is
            // cleared and an empty sequence is executed anyway.
            if (cant < 0)
                r = false;
            if (cant > 0)
            {
                Byte[] pasos = { 12, 4, 1 };
                Byte[] funciones = { (Byte)75, (Byte)43, (Byte)11 };
                // The same split for hourly records. For cant = 17 the functions are 75, 43, 11
                // (0x4B, 0x2B, 0x0B), covering 12 + 4 + 1.
                int[] difs = UCV_117.dividirEntre(cant, pasos);
                for (int i = 0; i < difs.Length; i++)
                    secuencia.Add(funciones[difs[i]]);
            }
            
            // Calcular secuencia.
            this.HistoricoHorarios.BorrarTodasEntradas();
            this.regHistoricoHorarioDesde = desde;
            this.regHistoricoHorarioHasta = hasta;
            // Same rule as the daily download: the hourly pointer starts at desde, and handlers
            // 0x0B, 0x2B and 0x4B move it forward.
            this.regHistoricoHorarioUltimo = desde;
            this.secDescargar = new Secuencia(secuencia.ToArray(), this);
            this.secDescargar.InfoProgreso += this.ProgresHistHorario;
            this.secDescargar.EnInicio += new Secuencia.Iniciada(this.InicioDescarga);
            this.secDescargar.EnFinal += new Secuencia.Finalizada(this.FinDescarga);
            this.secDescargar.EnCancelada += new Secuencia.Cancelada(this.DescargaCancelada);
            this.secDescargar.Ejecutar(this.TipoValidacionTrama);

            return r;
        }

        /// <summary>
        /// Cancela la descarga de un histórico.
        /// </summary>
        public override void cancelarDescargaHistorico()
        {
            // Does nothing when no download has been started.
            if (this.secDescargar != null)
                this.secDescargar.Cancelar();
        }

        /// <summary>
        /// Determina si se están descargando históricos.
        /// </summary>
        /// <returns></returns>
        public override bool estoyDescargandoHistoricos()
        {
            bool r = false;
            if (this.secDescargar != null)
            {
                // True only while a sequence exists and is still running. The console lines are
                // trace output only.
                r = this.secDescargar.estaEjecutando;
                if(r)
                    Console.WriteLine(Thread.CurrentThread.ToString() + " - " + DateTime.Now.ToString() + " - sec ejecutando");
            }
            else
            {
                Console.WriteLine(Thread.CurrentThread.ToString() + " - " + DateTime.Now.ToString() + " - sec nula");
            }
            return r;
        }

        /// <summary>
        /// Registro de históricos diarios desde.
        /// </summary>
        public virtual Int16 regHistoricoDiarioDesde
        {
            // Each getter returns 0 while nothing is stored. The desde/hasta setters store the
            // value unchanged.
            get { Int16 rv = 0; VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_desde"); if (v.Dato != null) rv = (Int16)v.Dato; return rv; }
            set { ((VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_desde")).Dato = value; }
        }

        /// <summary>
        /// Registro de históricos diarios hasta.
        /// </summary>
        public virtual Int16 regHistoricoDiarioHasta
        {
            get { Int16 rv = 0; VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_hasta"); if (v.Dato != null) rv = (Int16)v.Dato; return rv; }
            set { ((VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_hasta")).Dato = value; }
        }

        /// <summary>
        /// Indica el último registro de históricos diarios leído.
        /// </summary>
        public virtual Int16 regHistoricoDiarioUltimo
        {
            get { Int16 rv = 0; VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_ultimo"); if (v.Dato != null) rv = (Int16)v.Dato; return rv; }
            // Keeps the pointer inside the 120-record ring. For example, 118 + 4 stores 2. A
            // negative value keeps its sign under C# %.
            set { ((VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_ultimo")).Dato = (Int16)(value % UCV_117.CantidadRegHistDiarios); }
        }

        /// <summary>
        /// Registro de históricos horarios desde.
        /// </summary>
        public virtual Int16 regHistoricoHorarioDesde
        {
            get { Int16 rv = 0; VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_desde"); if (v.Dato != null) rv = (Int16)v.Dato; return rv; }
            set { ((VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_desde")).Dato = value; }
        }

        /// <summary>
        /// Registro de históricos horarios hasta.
        /// </summary>
        public virtual Int16 regHistoricoHorarioHasta
        {
            get { Int16 rv = 0; VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_hasta"); if (v.Dato != null) rv = (Int16)v.Dato; return rv; }
            set { ((VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_hasta")).Dato = value; }
        }

        /// <summary>
        /// Indica el último registro de históricos horarios leído.
        /// </summary>
        public virtual Int16 regHistoricoHorarioUltimo
        {
            get { Int16 rv = 0; VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_ultimo"); if (v.Dato != null) rv = (Int16)v.Dato; return rv; }
            // Keeps the pointer inside the 2880-record ring. For example, 2878 + 12 stores 10.
            set { ((VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_ultimo")).Dato = (Int16)(value % UCV_117.CantidadRegHistHorarios); }
        }
        #endregion HISTORICOS

        #region CALIBRACION_TEMPERATURA_Y_PRESION

        /// <summary>
        /// Lee la calibración de temperatura.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public virtual void leerCalibTemperatura(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(17, valTipo);
        }

        /// <summary> 
        /// Escribe la calibración de temperatura.
        /// </summary>
        public virtual void escribirCalibTemperatura()
        {
            this.ejecutarFuncion(16, this.TimeOutEscritura, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Congelar el transmisor de temperatura.
        /// </summary>
        public virtual void congelarTemperatura()
        {
            this.ejecutarFuncion(20, this.TipoValidacionTrama);
        }
        /// <summary>
        /// Descongelar el transmisor de temperatura.
        /// </summary>
        public virtual void descongelarTemperatura()
        {
            this.ejecutarFuncion(21, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Indica si el transmisor de temperatura se encuentra congelado.
        /// </summary>
        public virtual bool TemperaturaCongelada
        {
            get { return temperaturaCongelada; }
        }

        /// <summary>
        /// Determina si la presión auxiliar está congelada.
        /// </summary>
        public bool PresionAuxCongelada
        {
            get { return this.presionAuxCongelada; }
        }

        /// <summary>
        /// Calibración de temperatura.
        /// </summary>
        public Calibracion CalibracionTemperatura
        {
            get { return (Calibracion)this.variable("Calibración", "Calibración Temperatura", "Calibración Temperatura"); }
        }

        /// <summary>
        /// Dato adc de la temperatura.
        /// </summary>
        public UInt16 TemperaturaAD
        {
            // The cast throws until function 7 has been read. Pressure uses function 8.
            get { return (UInt16)((VariableSimple)this.variable("Actuales", "Instant", "Temp_Inst_AD")).Dato; }
        }

        /// <summary>
        /// Dato valor de la temperatura.
        /// </summary>
        public float TemperaturaValor
        {
            get { return (float)((VariableSimple)this.variable("Actuales", "Instant", "Temp_Inst_Valor")).Dato; }
        }

        /// <summary>
        /// Lee la calibración de la presión.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public virtual void leerCalibPresion(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(19, valTipo);
        }

        /// <summary> 
        /// Escribe la calibración de presión.
        /// </summary>
        public virtual void escribirCalibPresion()
        {
            this.ejecutarFuncion(18, this.TimeOutEscritura, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Congelar la presión.
        /// </summary>
        public virtual void congelarPresion()
        {
            this.ejecutarFuncion(22, this.TipoValidacionTrama);
        }
        /// <summary>
        /// Descongelar la presión.
        /// </summary>
        public virtual void descongelarPresion()
        {
            this.ejecutarFuncion(23, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Indica si la presión se encuentra congelada.
        /// </summary>
        public virtual bool PresionCongelada
        {
            get { return presionCongelada; }
        }

        /// <summary>
        /// Calibración de presión.
        /// </summary>
        public Calibracion CalibracionPresion
        {
            get { return (Calibracion)this.variable("Calibración", "Calibración Presión", "Calibración Presión"); }
        }

        /// <summary>
        /// Dato adc de la presión.
        /// </summary>
        public UInt16 PresionAD
        {
            get { return (UInt16)((VariableSimple)this.variable("Actuales", "Instant", "Pres_Inst_AD")).Dato; }
        }

        /// <summary>
        /// Dato valor de la presión.
        /// </summary>
        public float PresionValor
        {
            get { return (float)((VariableSimple)this.variable("Actuales", "Instant", "Pres_Inst_Valor")).Dato; }
        }
        #endregion CALIBRACION_TEMPERATURA_Y_PRESION


        #region AUXILIARES

        /// <summary>
        /// Agrega las variables del UCV-117.
        /// </summary>
        protected override void agregarVariables()
        {
            agregarCalculoSistema();
            agregarDisplay();
            agregarFechaHora();
            agregarActuales();
            agregarCalibracion();
            agregarPuertos() ;
            agregarHistoricos();
            agregarAlarmasEventos();
            agregarSalidasDigitales();
            agregarCromatografia();
        }

        /// <summary>
        /// Agrega la función de escritura de la configuración.
        /// </summary>
        protected virtual void agregarFuncionEscribirConfiguracion()
        {
            // Function 0x02 carries all ten configuration variables. Any group mapped to 0x02 goes
            // out with the whole set.
            Funcion f = crearFuncion(
                0x02, 3,
                this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base"),
                this.variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base"),
                this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"),                
                this.variable("Cálculo y Sistema", "Medidor", "Factor de corrección"),     
                this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos"),
                this.variable("Cálculo y Sistema", "Contraseña", "Contraseña"),
                this.variable("Cálculo y Sistema", "ID", "Identificación"),
                this.variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware"),
                this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica"),
                this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x02, new FuncionHandler(this.manejador0x02));
        }

        /// <summary>
        /// Agrega la función de lectura de la configuración.
        /// </summary>
        protected virtual void agregarFuncionLeerConfiguracion()
        {           
            // Read counterpart of 0x02; manejador0x03 decodes all ten fields.
            Funcion f = crearFuncion(
                0x03, 0x4E
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x03, new FuncionHandler(this.manejador0x03));
        }
        
        /// <summary>
        /// Agrega todas las funciones al UCV
        /// </summary>
        protected override void agregarFunciones()
        {
            this.agregarFuncionDeLogin();
            this.agregarFuncionEscribirConfiguracion();
            this.agregarFuncionLeerConfiguracion();
            this.agregarFuncionEscribirCromatografia();
            this.agregarFuncionLeerCromatografia();
            this.agregarFuncionLeerActualesInstantaneos();            
            // 0x09 is 9 = 1 + float + UInt16 + flag byte + 1.
            Funcion f = crearFuncion(
                0x07, 0x09
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x07, new FuncionHandler(this.manejador0x07));            
            f = crearFuncion(
                0x08, 0x09
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x08, new FuncionHandler(this.manejador0x08));
            this.agregarFuncionLeerPunterosHistoricos();
            // 0x20 is 32 = 1 + 5·4 + 5·2 + 1, the five values and five ADC words walked by
            // manejador0x11.
            f = crearFuncion(
                0x11, 0x20
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x11, new FuncionHandler(this.manejador0x11));
            // Function 0x10 sends the whole temperature calibration list.
            f = crearFuncion(
                0x10, 0x03,
                this.variable("Calibración", "Calibración Temperatura", "Calibración Temperatura")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x10, new FuncionHandler(this.manejador0x10));
            f = crearFuncion(
               0x14, 0x03
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x14, new FuncionHandler(this.manejador0x14));            
            f = crearFuncion(
               0x15, 0x03
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x15, new FuncionHandler(this.manejador0x15));            
            f = crearFuncion(
                0x13, 0x20
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x13, new FuncionHandler(this.manejador0x13));
            f = crearFuncion(
                0x12, 0x03,
                this.variable("Calibración", "Calibración Presión", "Calibración Presión")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x12, new FuncionHandler(this.manejador0x12));
            f = crearFuncion(
                0x16, 0x03
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x16, new FuncionHandler(this.manejador0x16)); 
            f = crearFuncion(
                0x17, 0x03
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x17, new FuncionHandler(this.manejador0x17));
            // 0x08 is 8 = 1 + float + UInt16 + 1.
            f = crearFuncion(
                0x30, 0x08
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x30, new FuncionHandler(this.manejador0x30));
            f = crearFuncion(
                0x36, 0x03,
                this.variable("Salidas Digitales", "Corregido", "Volumen"),
                this.variable("Salidas Digitales", "Corregido", "Duración")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x36, new FuncionHandler(this.manejador0x36));
            f = crearFuncion(
                0x31, 0x08
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x31, new FuncionHandler(this.manejador0x31));
            f = crearFuncion(
                0x37, 0x03,
                this.variable("Salidas Digitales", "No corregido", "Volumen"),
                this.variable("Salidas Digitales", "No corregido", "Duración")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x37, new FuncionHandler(this.manejador0x37));        
            this.agregarFuncionesDeRegistrosHistoricos();
            // 0x0A is 10 = 1 + 8 single bytes + 1.
            f = crearFuncion(
                0x0D, 0x0A
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x0D, new FuncionHandler(this.manejador0x0D));        
            this.agregarFuncionDePuertos();        
            // 0x0A is 10 = 1 + two floats + 1.
            f = crearFuncion(
                0x0F, 0x0A
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x0F, new FuncionHandler(this.manejador0x0F));        
            f = crearFuncion(
                0x0E, 0x03,
                this.variable("Calendario", "Fecha y hora", "Hora correctora"),
                this.variable("Calendario", "Fecha y hora", "Fecha correctora")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x0E, new FuncionHandler(this.manejador0x0E));
            // 0xDA is 218 = 12 × 18 + 2, for the twelve 18-byte records walked by manejador0x2C.
            // The pointer parameter selects which page the device returns.
            f = crearFuncion(
                0x2C, 0xDA,
                this.variable("Eventos y alarmas", "Internas", "Alaram_puntero")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x2C, new FuncionHandler(this.manejador0x2C));
            // The event page has the same size, 218 = 12 × 18 + 2. Evento_puntero is sent as the
            // parameter and picks the page.
            f = crearFuncion(
                0x29, 0xDA,
                this.variable("Eventos y alarmas", "Internas", "Evento_puntero")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x29, new FuncionHandler(this.manejador0x29));
            agregarFuncionLeerConfiguraAlarmas();
            f = crearFuncion(
                0x43, 0x03,
                this.variable("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x43, new FuncionHandler(this.manejador0x43));
            f = crearFuncion(
                0x50, 0x03 
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x50, new FuncionHandler(this.manejador0x50));
            agregarFuncionLeerVariablesDisplay();
            agregarFuncionEscrituraVariablesDisplay();
            agregarFuncionEscribirTotalizados();
        }

        /// <summary>
        /// Agrega todas las funciones de registros históricos.
        /// </summary>
        protected virtual void agregarFuncionesDeRegistrosHistoricos()
        {
            // Each record read by tomarEntradaHistorico takes 60 bytes. The sizes in this method
            // are 0x3E = 62 = 60 + 2, 0xF2 = 242 = 4·60 + 2 and 0x2D2 = 722 = 12·60 + 2, for the
            // 1-, 4- and 12-record functions. All of them carry the "ultimo" pointer as their
            // parameter. Each request therefore asks for records starting at the value that the
            // handlers advance after every response.
            Funcion f = crearFuncion(
                0xA, 0x3E,
                this.variable("Históricos", "Internas", "Diarios_registro_ultimo")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0xA, new FuncionHandler(this.manejador0x0A));
            f = crearFuncion(
                0x2A, 0xF2,
                this.variable("Históricos", "Internas", "Diarios_registro_ultimo")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x2A, new FuncionHandler(this.manejador0x2A));
            f = crearFuncion(
                0x4A, 0x2D2,
                this.variable("Históricos", "Internas", "Diarios_registro_ultimo")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x4A, new FuncionHandler(this.manejador0x4A));
            // These are the hourly counterparts of 0x0A/0x2A/0x4A, with the same sizes. They send
            // Horarios_registro_ultimo instead of the daily pointer.
            f = crearFuncion(
                0xB, 0x3E,
                this.variable("Históricos", "Internas", "Horarios_registro_ultimo")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0xB, new FuncionHandler(this.manejador0x0B));
            f = crearFuncion(
                0x2B, 0xF2,
                this.variable("Históricos", "Internas", "Horarios_registro_ultimo")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x2B, new FuncionHandler(this.manejador0x2B));
            f = crearFuncion(
                0x4B, 0x2D2,
                this.variable("Históricos", "Internas", "Horarios_registro_ultimo")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x4B, new FuncionHandler(this.manejador0x4B));
        }

        /// <summary>
        /// Agrega todas las funciones de puertos (telemetría).
        /// </summary>
        protected virtual void agregarFuncionDePuertos()
        {
            // Same byte order as manejador0x0D reads.
            Funcion f = crearFuncion(
                0x0C, 0x03,
                this.variable("Puertos", "Puerto Esclavo", "Dirección Modbus"),
                this.variable("Puertos", "Puerto Esclavo", "Velocidad"),
                this.variable("Puertos", "Puerto Esclavo", "Paridad"),
                this.variable("Puertos", "Puerto Esclavo", "Bits de datos"),
                this.variable("Puertos", "Puerto Esclavo", "Bit de stop"),
                this.variable("Puertos", "Puerto Esclavo", "Modbus"),
                this.variable("Puertos", "Puerto Esclavo", "Tipo"),
                this.variable("Puertos", "Puerto Esclavo", "Activo")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x0C, new FuncionHandler(this.manejador0x0C));        
        }

        /// <summary>
        /// Agrega la función que lee los punteros a históricos.
        /// </summary>
        protected virtual void agregarFuncionLeerPunterosHistoricos()
        {
            // 0x06 is 6 = 1 + two Int16 + 1.
            Funcion f = crearFuncion(
                0x09, 0x06
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x09, new FuncionHandler(this.manejador0x09));        
        }

        /// <summary>
        /// Agrega la función de login.
        /// </summary>
        public override void agregarFuncionDeLogin()
        {
            Funcion f = this.crearFuncion(
                0x01, 0x03,
                this.variable("Cálculo y Sistema", "Contraseña", "Contraseña")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x01, new FuncionHandler(this.manejador0x01));
        }

        /// <summary>
        /// Agrega la función de lectura de la configuración de alarmas.
        /// </summary>
        protected virtual void agregarFuncionLeerConfiguraAlarmas()
        {
            // 0x38 is 56 = 1 + 6·4 + 6·4 + 6 + 1.
            Funcion f = this.crearFuncion(
                0x42, 0x38
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x42, new FuncionHandler(this.manejador0x42));
        }

        /// <summary>
        /// Agrega la función de escritura de cromatografía.
        /// </summary>
        protected virtual void agregarFuncionEscribirCromatografia()
        {
            // The parameter order must match the read order in manejador0x05. Keep both in step.
            Funcion f = this.crearFuncion(
                0x04, 0x03,
                this.variable("Composición de gas", "Cromatografía", "Nitrógeno"),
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
                this.variable("Composición de gas", "Cromatografía", "Ar")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x04, new FuncionHandler(this.manejador0x04));
        }

        /// <summary>
        /// Agrega la función de lectura de la cromatografía.
        /// </summary>
        protected virtual void agregarFuncionLeerCromatografia()
        {
            Funcion f = crearFuncion(
                0x05, 0x5A
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x05, new FuncionHandler(this.manejador0x05));
        }

        /// <summary>
        /// Agrega la función de escritura de las variables de display.
        /// </summary>
        protected virtual void agregarFuncionEscrituraVariablesDisplay()
        {
            // Same 23 flags, in the order manejador0x51 reads them.
            Funcion f = crearFuncion(
                0x52, 0x03,
                this.variable("Display", "Variables", "Caudal instantáneo corregido"),
                this.variable("Display", "Variables", "Caudal instantáneo sin corregir"),
                this.variable("Display", "Variables", "Volumen diario corregido"),
                this.variable("Display", "Variables", "Volumen diario sin corregir"),
                this.variable("Display", "Variables", "Volumen ayer corregido"),
                this.variable("Display", "Variables", "Volumen ayer sin corregir"),
                this.variable("Display", "Variables", "Volumen totalizado corregido"),
                this.variable("Display", "Variables", "Volumen totalizado sin corregir"),
                this.variable("Display", "Variables", "Volumen totalizado mes corregido"),
                this.variable("Display", "Variables", "Volumen totalizado mes sin corregir"),
                this.variable("Display", "Variables", "Volumen proyectado corregido"),
                this.variable("Display", "Variables", "Volumen proyectado sin corregir"),
                this.variable("Display", "Variables", "Presión"),
                this.variable("Display", "Variables", "Temperatura"),
                this.variable("Display", "Variables", "Poder calorífico"),
                this.variable("Display", "Variables", "Tensión de batería"),
                this.variable("Display", "Variables", "Contador mecánico medidor"),
                this.variable("Display", "Variables", "Fecha"),
                this.variable("Display", "Variables", "Hora"),
                this.variable("Display", "Variables", "Factor de corrección total"),
                this.variable("Display", "Variables", "Factor de presión"),
                this.variable("Display", "Variables", "Factor de temperatura"),
                this.variable("Display", "Variables", "Fpv2")
                );
            this.agregarFuncion(f);
            // Registered with decimal 82, which is 0x52, the same code as the function.
            this.agregarManejadorFuncion(82, new FuncionHandler(this.manejador0x52));
        }

        /// <summary>
        /// Agrega la función de lectura de los actuales instantáneos.
        /// </summary>
        protected virtual void agregarFuncionLeerActualesInstantaneos()
        {
            Funcion f = this.crearFuncion(
                0x06, 0x62
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x06, new FuncionHandler(this.manejador0x06));            
        }

        /// <summary>
        /// Agrega la función de lectura de las variables de display.
        /// </summary>
        protected virtual void agregarFuncionLeerVariablesDisplay()
        {
            // 0x19 is 25 = 1 + 23 display flags + 1.
            Funcion f = this.crearFuncion(
                0x51, 0x19
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x51, new FuncionHandler(this.manejador0x51));            
        }


        /// <summary>
        /// Agrega la función de escritura de totalizados.
        /// </summary>
        protected virtual void agregarFuncionEscribirTotalizados()
        {
            Funcion f = this.crearFuncion(
                0x53, 0x03,
                this.variable("Actuales", "Totalizados", "Vol. corregido"),
                this.variable("Actuales", "Totalizados", "Vol. s/corregir"),
                this.variable("Actuales", "Totalizados", "Vol. corregido mensual"),
                this.variable("Actuales", "Totalizados", "Vol. s/corregir mensual")
                );
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x53, new FuncionHandler(this.manejador0x53));            
        }

        /// <summary>
        /// Asigna y crea las descargas y envíos para los grupos.
        /// </summary>
        protected override void asignarDescargaEnviarAGrupos()
        {
            this.asignarDescargaEnvioGrupoCondicionBase();
            Grupo g;
            //Grupo medidor
            g = this.grupo("Cálculo y Sistema", "Hora de Contrato");
            // Hora de Contrato, Medidor, Contraseña, ID, Versión Firmware and Presión y
            // Temperatura all map to 0x03/0x02, the pair whose parameters span all of these
            // groups.
            g.FuncionLectura = 0x03;
            g.FuncionEscritura = 0x02;
            g = this.grupo("Cálculo y Sistema", "Medidor");
            g.FuncionLectura = 0x03;
            g.FuncionEscritura = 0x02;
            //Calendario
            g = this.grupo("Calendario", "Fecha y hora");
            g.FuncionLectura = 0x0F;
            g.FuncionEscritura = 0x0E;
            //Identificación
            g = this.grupo("Cálculo y Sistema", "Contraseña");
            g.FuncionLectura = 0x03;
            g.FuncionEscritura = 0x02;
            g = this.grupo("Cálculo y Sistema", "ID");
            g.FuncionLectura = 0x03;
            g.FuncionEscritura = 0x02;
            //Info producto
            this.agregarGruposDescripcionProducto();
            //Info display
            g = this.grupo("Display", "Variables");
            g.FuncionLectura = 0x51;
            g.FuncionEscritura = 0x52;
            //Info actuales
            g = this.grupo("Actuales", "Instantáneos");
            g.FuncionLectura = 0x06;
            g = this.grupo("Actuales", "Acumulado Horario");
            g.FuncionLectura = 0x06;
            g = this.grupo("Actuales", "Acumulado Diario");
            g.FuncionLectura = 0x06;
            g = this.grupo("Actuales", "Acumulado Ayer");
            g.FuncionLectura = 0x06;
            g = this.grupo("Actuales", "Totalizados");
            g.FuncionLectura = 0x06;
            g.FuncionEscritura = 0x53;
            //Info calibracion
            g = this.grupo("Calibración", "Calibración Temperatura");
            g.FuncionLectura = 0x11;
            g.FuncionEscritura = 0x10;
            g = this.grupo("Calibración", "Calibración Presión");
            g.FuncionLectura = 0x13;
            g.FuncionEscritura = 0x12;
            //Info telemetría
            this.agregarTelemetria();
            //Info punteros
            this.agregarLeerGrupoPunterosHistoricos();
            g = this.grupo("Composición de gas", "Cromatografía");
            g.FuncionLectura = 0x05;
            g.FuncionEscritura = 0x04;
            //Info alarmas
            g = this.grupo("Eventos y alarmas", "Configuración Alarmas");
            g.FuncionLectura = 0x42;
            g.FuncionEscritura = 0x43;
            //Info salidasDigitales
            g = this.grupo("Salidas Digitales", "Corregido");
            g.FuncionLectura = 0x30;
            g.FuncionEscritura = 0x36;
            g = this.grupo("Salidas Digitales", "No corregido");
            g.FuncionLectura = 0x31;
            g.FuncionEscritura = 0x37;
        }

        /// <summary>
        /// Función que mapea la variables leer puntero de históricos a su función.
        /// </summary>
        protected virtual void agregarLeerGrupoPunterosHistoricos()
        {
            this.grupo("Históricos", "Punteros").FuncionLectura = 0x09;
        }

        /// <summary>
        /// Mapea los grupos de variables telemétricas a sus funciones.
        /// </summary>
        protected virtual void agregarTelemetria()
        {
            Grupo g = this.grupo("Puertos", "Puerto Esclavo");
            g.FuncionLectura = 0x0D;
            g.FuncionEscritura = 0x0C;
        }

        /// <summary>
        /// Mapea los grupos de variables de descripción del producto a sus funciones.
        /// </summary>
        protected virtual void agregarGruposDescripcionProducto()
        {
            this.grupo("Cálculo y Sistema", "Versión Firmware").FuncionLectura = 0x03;
        }

        /// <summary>
        /// Función que mapea las variables del grupo condiciones base a su función.
        /// </summary>
        protected virtual void asignarDescargaEnvioGrupoCondicionBase()
        {
            Grupo g = this.grupo("Cálculo y Sistema", "Presión y Temperatura");
            g.FuncionLectura = 0x03;
            g.FuncionEscritura = 0x02;
        }

        /// <summary>
        /// Agrega la información relacionada con alarmas y eventos al UCV-117.
        /// </summary>
        protected virtual void agregarAlarmasEventos()
        {
            String[] cEventos = new String[] { "Fecha y Hora", "Tipo de Evento", "Valor anterior", "Valor Posterior", "Descripción Evento" };
            // 12 rows per page, matching the 12 records each handler adds.
            this.agregarVariableLista("Eventos y alarmas\\Eventos\\Eventos", false, 12, 16, cEventos);
            String[] cAlarmas = new String[] { "Fecha y Hora", "Descripción" };
            this.agregarVariableLista("Eventos y alarmas\\Alarmas\\Alarmas", false, 12, 41, cAlarmas);
            this.agregarConfiguraAlarmas();
            this.agregarVariableInterna("Eventos y alarmas\\Internas\\Alaram_puntero");
            this.agregarVariableInterna("Eventos y alarmas\\Internas\\Evento_puntero");
            Grupo g = this.grupo("Eventos y alarmas", "Internas");
            // The audit lists live in group Internas. manejador0x29 finds auditEventos by this
            // name, so the name must stay as it is.
            this.auditAlarmas = new VariableLista("auditAlarmas", 1, 1, g, cAlarmas);
            this.auditEventos = new VariableLista("auditEventos", 1, 1, g, cEventos);
        }

        /// <summary>
        /// Agrega la configuración de alarmas.
        /// </summary>
        protected virtual void agregarConfiguraAlarmas()
        {
            Facilidad f = this.facilidad("Eventos y alarmas");
            Grupo g = new Grupo("Configuración Alarmas", f);
            ConfigAlarmas c = new ConfigAlarmas("Configuración Alarmas", g);
            c.Editable = true;
        }

        /// <summary>
        /// Agrega las variables de cromatografía
        /// </summary>
        protected virtual void agregarCromatografia()
        {
            // Each percentage has its own upper bound, from 1 for H2O to 100 for methane.
            // puedeEscribirCromatografia checks values with valorEnRango.
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Nitrógeno",      true,  "%", null, 0, 100,  null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\CO2",            true,  "%", null, 0, 100,  null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\H2S",            true,  "%", null, 0, 100,  null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\H2O",            true, "%", null, 0, 1, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\He",             true,  "%", null, 0, 3, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Metano",         true,  "%", null, 0, 100,  null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Etano",          true,  "%", null, 0, 100,  null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Propano",        true,  "%", null, 0, 12, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\IsoButano",      true, "%", null, 0, 6, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\n-Butano",       true, "%", null, 0, 6, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\IsoPentano",     true, "%", null, 0, 4, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\n-Pentano",      true, "%", null, 0, 4, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Hexano",         true, "%", null, 0, 1, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Heptano",        true, "%", null, 0, 1, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Octano",         true, "%", null, 0, 1, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Nonano",         true, "%", null, 0, 1, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Decano",         true, "%", null, 0, 1, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\O2",             true, "%", null, 0, 21, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\CO",             true, "%", null, 0, 3, null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\H2",             true, "%", null, 0, 100,  null).
                Presicion = 4;
            this.agregarVarSimple("Composición de gas\\Cromatografía\\Ar",             true, "%", null, 0, 1, null).
                Presicion = 4;
        }

        /// <summary>
        /// Agrega los históricos al UCV-117.
        /// </summary>
        protected virtual void agregarHistoricos()
        {
            this.agregarPunterosHistoricos();
            // The headers must stay 15, matching what tomarEntradaHistorico returns.
            String[] campos = new String[] { "Registro", "Fecha y Hora", "Minutos de Flujo", "Pulsos/d", "Presión Promedio", "Temperatura Promedio", "Volúmen Corregido", "Volúmen Sin Corregir", "Volúmen Totalizado Corregido", "Volúmen Totalizado Sin Corregir", "Fact. corrección total", "Fact. corrección presión", "Fact. corrección temp.", "Factor Fpv2", "Tensión Bateria" };
            this.agregarVariableHistorico("Históricos\\Diarios\\Diarios", CantidadRegHistDiarios, campos);
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_ultimo");
            // Only the heading of column 3 changes for the hourly list.
            campos[3] = "Pulsos/h";
            this.agregarVariableHistorico("Históricos\\Horarios\\Horarios", CantidadRegHistHorarios, campos);
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_ultimo");
        }

        /// <summary>
        /// Agrega los punteros del históricos al UCV-117.
        /// </summary>
        protected virtual void agregarPunterosHistoricos() 
        {
            base.agregarVarSimple("Históricos\\Punteros\\Puntero Diario", false, "");
            base.agregarVarSimple("Históricos\\Punteros\\Puntero Horario", false, "");
        }

        /// <summary>
        /// Agrega las variables telemétricas al UCV-117.
        /// </summary>
        protected virtual void agregarPuertos()
        {
            base.agregarVarSimple("Puertos\\Puerto Esclavo\\Dirección Modbus", true, "");
            VariableSimple vsVelocidad = base.agregarVarSimple("Puertos\\Puerto Esclavo\\Velocidad", true, "bps");
            // Stored byte codes map to labels; for example, 5 shows as 9600.
            vsVelocidad.agregarValorPosible((Byte)0, "300");
            vsVelocidad.agregarValorPosible((Byte)1, "600");
            vsVelocidad.agregarValorPosible((Byte)2, "1200");
            vsVelocidad.agregarValorPosible((Byte)3, "2400");
            vsVelocidad.agregarValorPosible((Byte)4, "4800");
            vsVelocidad.agregarValorPosible((Byte)5, "9600");
            VariableSimple vsParidad = base.agregarVarSimple("Puertos\\Puerto Esclavo\\Paridad", true, "");
            vsParidad.agregarValorPosible((Byte)0, "Ninguna");
            vsParidad.agregarValorPosible((Byte)1, "Impar");
            vsParidad.agregarValorPosible((Byte)2, "Par");
            VariableSimple vsBitDatos = base.agregarVarSimple("Puertos\\Puerto Esclavo\\Bits de datos", true, "");
            vsBitDatos.agregarValorPosible((Byte)0, "7");
            vsBitDatos.agregarValorPosible((Byte)1, "8");
            VariableSimple vsBitStop = base.agregarVarSimple("Puertos\\Puerto Esclavo\\Bit de stop", true, "");
            vsBitStop.agregarValorPosible((Byte)0, "1");
            vsBitStop.agregarValorPosible((Byte)1, "2");
            VariableSimple vsModbus = base.agregarVarSimple("Puertos\\Puerto Esclavo\\Modbus", true, "");
            vsModbus.agregarValorPosible((Byte)0, "ASCII");
            vsModbus.agregarValorPosible((Byte)1, "RTU");
            VariableSimple vsTipo = base.agregarVarSimple("Puertos\\Puerto Esclavo\\Tipo", true, "");
            vsTipo.agregarValorPosible((Byte)0, "ENRON");
            vsTipo.agregarValorPosible((Byte)1, "MODICON");
            VariableSimple vsActivo = base.agregarVarSimple("Puertos\\Puerto Esclavo\\Activo", true, "");
            vsActivo.agregarValorPosible((Byte)0, "No");
            // Activo uses 255 for "Si", not 1.
            vsActivo.agregarValorPosible((Byte)255, "Si");
        }

        /// <summary>
        /// Agrega la calibración al UCV-117.
        /// </summary>
        protected virtual void agregarCalibracion()
        {
            Unidad[] valOrigTemps = new Unidad[] { new NoUnidad(), new NoUnidad(), new NoUnidad(), new Celcius() };
            Unidad[] valOrigPres = new Unidad[] { new NoUnidad(), new NoUnidad(), new NoUnidad(), new Bar() };
            Facilidad f = this.obtenerFacilidad("Calibración");
            Grupo g = this.obtenerGrupo("Calibración Temperatura", f);
            CalibTemperatura l = new CalibTemperatura("Calibración Temperatura", g,
                this.unidadTempBase,
                this.unidadTempActual);
            l.Editable = true;
            l.AsignarUnidadBase(valOrigTemps);
            g = this.obtenerGrupo("Calibración Presión", f);
            CalibPresion p = new CalibPresion("Calibración Presión", g,
                this.unidadPresionBase,
                this.unidadPresionActual);
            p.Editable = true;
            p.AsignarUnidadBase(valOrigPres);
        }

        /// <summary>
        /// Agrega la fecha y hora.
        /// </summary>
        protected virtual void agregarFechaHora()
        {
            base.agregarVarSimple("Calendario\\Fecha y hora\\Fecha correctora", true, "");
            base.agregarVarSimple("Calendario\\Fecha y hora\\Hora correctora", true, "");
        }

        /// <summary>
        /// Agrega los actuales instantáneos.
        /// </summary>
        protected virtual void agregarActualesInstantaneos()
        {
            base.agregarVarSimple("Actuales\\Instantáneos\\Presión", false, "bar").Presicion = 2;
            base.agregarVarSimple("Actuales\\Instantáneos\\Temperatura", false, "ºC").Presicion = 2;
            base.agregarVarSimple("Actuales\\Instantáneos\\Caudal corregido", false, "m³/h").Presicion = 1;
            base.agregarVarSimple("Actuales\\Instantáneos\\Caudal sin corregir", false, "m³/h").Presicion = 1;
            base.agregarVarSimple("Actuales\\Instantáneos\\Factor de corrección total", false, "").Presicion = 6;
            base.agregarVarSimple("Actuales\\Instantáneos\\Factor de presión", false, "").Presicion = 6;
            base.agregarVarSimple("Actuales\\Instantáneos\\Factor de temperatura", false, "").Presicion = 6;
            base.agregarVarSimple("Actuales\\Instantáneos\\Fpv", false, "").Presicion = 6;
            base.agregarVarSimple("Actuales\\Instantáneos\\HeatVal", false, "MJ/m³").Presicion = 1;
            // SpGr is bounded to 0.3–1.
            agregarVarSimple("Actuales\\Instantáneos\\SpGr", false, "", null, 0.3, 1, null).Presicion = 4;
            base.agregarVarSimple("Actuales\\Instantáneos\\Vol. corregido proyectado", false, "m³").Presicion = 1;
            base.agregarVarSimple("Actuales\\Instantáneos\\Vol. s/corregir proyectado", false, "m³").Presicion = 1;
            base.agregarVarSimple("Actuales\\Instantáneos\\Tensión de Batería", false, "V").Presicion = 2;
        }

        /// <summary>
        /// Agrega los actuales acumulados horarios.
        /// </summary>
        protected virtual void agregarActualesAcumuladosHorarios()
        {
            base.agregarVarSimple("Actuales\\Acumulado Horario\\Vol. corregido acumulado", false, "m³").Presicion = 1;
            base.agregarVarSimple("Actuales\\Acumulado Horario\\Vol. s/corregir acumulado", false, "m³").Presicion = 1;
        }

        /// <summary>
        /// Agrega los actuales acumulados diarios.
        /// </summary>
        protected virtual void agregarActualesAcumuladosDiarios()
        {
            base.agregarVarSimple("Actuales\\Acumulado Diario\\Vol. corregido acumulado", false, "m³").Presicion = 1;
            base.agregarVarSimple("Actuales\\Acumulado Diario\\Vol. s/corregir acumulado", false, "m³").Presicion = 1;
        }

        /// <summary>
        /// Agrega los actuales acumulados ayer.
        /// </summary>
        protected virtual void agregarActualesAcumuladosAyer()
        {
            base.agregarVarSimple("Actuales\\Acumulado Ayer\\Vol. corregido acumulado", false, "m³").Presicion = 1;
            base.agregarVarSimple("Actuales\\Acumulado Ayer\\Vol. s/corregir acumulado", false, "m³").Presicion = 1;
        }

        /// <summary>
        /// Agrega los actuales acumulados totalizados.
        /// </summary>
        protected virtual void agregarActualesAcumuladosTotalizados()
        {
            base.agregarVarSimple("Actuales\\Totalizados\\Vol. corregido", true, "m³");
            base.agregarVarSimple("Actuales\\Totalizados\\Vol. s/corregir", true, "m³");
            base.agregarVarSimple("Actuales\\Totalizados\\Vol. corregido mensual", true, "m³");
            base.agregarVarSimple("Actuales\\Totalizados\\Vol. s/corregir mensual", true, "m³");
        }

        /// <summary>
        /// Agrega las variables internas para el cálculo de temperatura y presión.
        /// </summary>
        protected virtual void agregarActualesInstantVars()
        {
            agregarVariableInterna("Actuales\\Instant\\Temp_Inst_Valor");
            agregarVariableInterna("Actuales\\Instant\\Temp_Inst_AD");

            agregarVariableInterna("Actuales\\Instant\\Pres_Inst_Valor");
            agregarVariableInterna("Actuales\\Instant\\Pres_Inst_AD");
        }

        /// <summary>
        /// Agrega los actuales al UCV.
        /// </summary>
        protected virtual void agregarActuales()
        {
            this.agregarActualesInstantaneos();
            this.agregarActualesAcumuladosHorarios();
            this.agregarActualesAcumuladosDiarios();
            this.agregarActualesAcumuladosAyer();
            this.agregarActualesAcumuladosTotalizados();
            this.agregarActualesInstantVars();
        }

        /// <summary>
        /// Agrega las variables del display.
        /// </summary>
        protected virtual void agregarDisplay()
        {
            VariableSimple var;
            var = base.agregarVarSimple("Display\\Variables\\Caudal instantáneo corregido", true, "");
            // Every display flag uses 0 = No and 1 = Si.
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Caudal instantáneo sin corregir", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen diario corregido", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen diario sin corregir", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen ayer corregido", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen ayer sin corregir", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen totalizado corregido", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen totalizado sin corregir", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen totalizado mes corregido", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen totalizado mes sin corregir", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen proyectado corregido", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Volumen proyectado sin corregir", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Presión", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Temperatura", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Poder calorífico", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Tensión de batería", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Contador mecánico medidor", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Fecha", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Hora", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Factor de corrección total", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Factor de presión", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Factor de temperatura", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
            var = base.agregarVarSimple("Display\\Variables\\Fpv2", true, "");
            var.agregarValorPosible((Byte)0, "No");
            var.agregarValorPosible((Byte)1, "Si");
        }

        /// <summary>
        /// Agrega el cálculo del sistema y condiciones base al UCV-117.
        /// </summary>
        protected virtual void agregarCalculoSistema()
        {
            //Presión y temperatura
            agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Presión Atmosférica", true, "bar", null, 0.5, 2.0, null)
                .Presicion = 6;
            // Base and atmospheric pressure are bounded to 0.5–2.0 bar; base temperature below is
            // −10 to 100 °C.
            agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Presión Base", true, "bar", null, 0.5, 2.0, null)
                .Presicion = 6;
            agregarVarSimple("Cálculo y Sistema\\Presión y Temperatura\\Temperatura Base", true, "ºC", null, -10, 100, null)
                .Presicion = 2;
            //Hora de contrato
            base.agregarVarSimple("Cálculo y Sistema\\Hora de Contrato\\Hora de Contrato", true, "horas");
            //Medidor
            agregarVarSimple("Cálculo y Sistema\\Medidor\\Factor de corrección", true, "p/m³", null, 0, 0, new object[] { 0 })
                .Presicion = 3;
            base.agregarVarSimple("Cálculo y Sistema\\Medidor\\Preset de pulsos", true, "m³").Presicion = 1;
            VariableSimple vs;
            vs = base.agregarVarSimple("Cálculo y Sistema\\Medidor\\Entrada de pulsos", true, "");
            vs.agregarValorPosible((Byte)0, "Baja frecuencia");
            // 255 means high frequency, matching EntradaPulsos and event 1/10 decoding.
            vs.agregarValorPosible((Byte)255, "Alta frecuencia");
            //Identificación
            base.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Contraseña", true, "");
            base.agregarVarSimple("Cálculo y Sistema\\ID\\Identificación", true, "");
            base.agregarVarSimple("Cálculo y Sistema\\Versión Firmware\\Versión Firmware", false, "");
        }

        /// <summary>
        /// Agrega las variables de las salidas digitales.
        /// </summary>
        protected virtual void agregarSalidasDigitales()
        {
            base.agregarVarSimple("Salidas Digitales\\Corregido\\Volumen", true, "m³").Presicion = 3;
            base.agregarVarSimple("Salidas Digitales\\Corregido\\Duración", true, "segundos");
            base.agregarVarSimple("Salidas Digitales\\No corregido\\Volumen", true, "m³").Presicion = 3;
            base.agregarVarSimple("Salidas Digitales\\No corregido\\Duración", true, "segundos");
        }

        /// <summary>
        /// Toma una entrada histórico a partirdel buffer pasado.
        /// </summary>
        /// <param name="registro">Número de registro.</param>
        /// <param name="respuesta">Buffer.</param>
        /// <param name="offset">Offset en el buffer a partir del cual se toma.</param>
        /// <returns>La entrada de histórico Leída.</returns>
        protected virtual List<Object> tomarEntradaHistorico(int registro, Byte[] respuesta, ref int offset)
        {
            List<Object> item = new List<Object>();
            // Four-digit label, so record 7 becomes "0007".
            item.Add(registro.ToString("0000"));
            float f = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            // Record times are multiplied by 100 before validation. The calendar hour read by
            // manejador0x0F is stored as received, without this scaling.
            float h = BitConverter.ToSingle(respuesta, offset) * 100;
            offset += 4;
            // An invalid date or time puts null in column 1. The report sections then skip the
            // row, and the sort places it last.
            if (!Utilidades.esValidaFecha(f) || !Utilidades.esValidaTiempo(h))
                item.Add(null);
            else
                item.Add(Utilidades.convertirFechaHora2DateTime(f, h));
            float valor;
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            // Totalized volumes keep three decimals. Fpv2 below keeps four, and the remaining
            // values keep two.
            item.Add(valor.ToString("0.000"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.000"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.0000"));
            valor = BitConverter.ToSingle(respuesta, offset);
            offset += 4;
            item.Add(valor.ToString("0.00"));
            // Returns 15 items: the record number, the date, and 13 values. This must equal the 15
            // column headers in agregarHistoricos, or the handlers drop the record.
            return item;
        }

        /// <summary>
        /// Evento de la secuencia Descargar.Inicio.
        /// </summary>
        protected virtual void InicioDescarga()
        {
            if (this.OnInicioDescarga != null)
                this.OnInicioDescarga();
        }

        /// <summary>
        /// Evento de la secuencia Descargar.Terminada.
        /// </summary>
        protected virtual void FinDescarga()
        {
            // Cleared before notifying, so estoyDescargandoHistoricos returns false inside the
            // listener. This also lets a listener start a new download.
            this.secDescargar = null;
            if (this.OnFinDescargaHistorico != null)
            {
                // Both lists are sorted only when someone listens to OnFinDescargaHistorico.
                // Without a subscriber they stay in download order.
                this.ordernarHistoricos(this.HistoricoDiarios);
                this.ordernarHistoricos(this.HistoricoHorarios);
                this.OnFinDescargaHistorico();
            }
        }

        /// <summary>
        /// Reordene los históricos descargados.
        /// </summary>
        /// <param name="historicos"></param>
        protected void ordernarHistoricos(VariableLista historicos)
        {
            if((historicos != null) && (historicos.Items != null) && (historicos.Items.Count > 0))
                historicos.Items.Sort(delegate (Object[] h1, Object[] h2)
                {
                    // Comparing h2 to h1 sorts newest first. Convert.ToDateTime(null) returns
                    // DateTime.MinValue, so rows without a valid date end up last.
                    return Convert.ToDateTime(h2[1]).CompareTo(Convert.ToDateTime(h1[1]));
                });
        }

        /// <summary>
        /// Evento de la secuencia Descargar.Cancelada.
        /// </summary>
        protected virtual void DescargaCancelada()
        {
            // Cleared so estoyDescargandoHistoricos reports false once the sequence is cancelled.
            this.secDescargar = null;
            if (this.OnCancelarDescargaHistorico != null)
                this.OnCancelarDescargaHistorico();
        }

        /// <summary>
        /// Manejador de la función 1 (login).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        public virtual bool manejador0x01(Byte f, Byte[] respuesta, Correctora c)
        {
            // 0x06 is the ASCII ACK byte. logged is only set here, never cleared.
            if (respuesta[1] == 0x06)
                this.logged = true;
            // primerLogin is cleared only when a subscriber is attached. desconectar sets it back,
            // so OnPrimerLogin fires once per connection.
            if (this.logged && this.OnPrimerLogin != null && this.primerLogin)
            {
                this.primerLogin = false;
                this.OnPrimerLogin(this);
            }
            return true;
        }

        /// <summary>
        /// Manejador de la función 2 (escribir configuración).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x02(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            // On ACK (0x06), every parameter of the function is synchronized. Any other reply
            // returns false and leaves the parameters as they were.
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Manejador de la función 3 (leer configuración).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x03(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 0;
            DateTime now = DateTime.Now;
            VariableSimple presienBase = (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Base");
            // Skips byte 0 of the response, the same leading byte that the other handlers skip by
            // starting at offset 1.
            offset++;
            presienBase.Dato = BitConverter.ToSingle(respuesta, offset);
            presienBase.sincronizar();
            offset += 4;
            VariableSimple temBase = (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Temperatura Base");
            temBase.Dato = BitConverter.ToSingle(respuesta, offset);
            temBase.sincronizar();
            offset += 4;
            VariableSimple hContr = (VariableSimple)this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato");
            hContr.Dato = BitConverter.ToSingle(respuesta, offset);
            hContr.sincronizar();
            offset += 4;
            VariableSimple kf = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Factor de corrección");
            kf.Dato = BitConverter.ToSingle(respuesta, offset);
            kf.sincronizar();
            offset += 4;
            VariableSimple preset = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos");
            preset.Dato = BitConverter.ToSingle(respuesta, offset);
            preset.sincronizar();
            offset += 4;
            VariableSimple passw = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Contraseña");
            // Always takes 8 bytes, whatever their content. Padding bytes remain in the string.
            passw.Dato = System.Text.Encoding.ASCII.GetString(respuesta, offset, 8);
            passw.sincronizar();
            offset += 8;
            VariableSimple id = (VariableSimple)this.variable("Cálculo y Sistema", "ID", "Identificación");
            // Only 23 bytes are decoded, then a space is appended and NULs become spaces. The
            // offset still advances 24. For example, "ABC" followed by 20 NULs becomes "ABC" plus
            // 21 spaces.
            id.Dato = System.Text.Encoding.ASCII.GetString(respuesta, offset, 23) + " ";
            id.Dato = id.Dato.ToString().Replace('\0', ' ');
            id.sincronizar();
            offset += 24;
            VariableSimple ver = (VariableSimple)this.variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware");
            ver.Dato = BitConverter.ToSingle(respuesta, offset);
            ver.sincronizar();
            offset += 4;
            VariableSimple presAtm = (VariableSimple)this.variable("Cálculo y Sistema", "Presión y Temperatura", "Presión Atmosférica");
            presAtm.Dato = BitConverter.ToSingle(respuesta, offset);
            presAtm.sincronizar();
            offset += 4;
            VariableSimple pulso = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos");
            // Stored as a single byte. EntradaPulsos and puedeEscribirCromatografia-style casts
            // unbox it as Byte, so it must stay a byte.
            pulso.Dato = respuesta[offset];
            pulso.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 4 (escribir cromatografía).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x04(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            // Same ACK rule for the 21 chromatography parameters sent by function 4.
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Manejador de la función 5 (leer cromatografía).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x05(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple nitrogeno = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nitrógeno");
            nitrogeno.Dato = BitConverter.ToSingle(respuesta, offset);
            nitrogeno.sincronizar();
            offset += 4;
            VariableSimple CO2 = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO2");
            CO2.Dato = BitConverter.ToSingle(respuesta, offset);
            CO2.sincronizar();
            offset += 4;
            VariableSimple H2S = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2S");
            H2S.Dato = BitConverter.ToSingle(respuesta, offset);
            H2S.sincronizar();
            offset += 4;
            VariableSimple H2O = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2O");
            H2O.Dato = BitConverter.ToSingle(respuesta, offset);
            H2O.sincronizar();
            offset += 4;
            VariableSimple He = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "He");
            He.Dato = BitConverter.ToSingle(respuesta, offset);
            He.sincronizar();
            offset += 4;
            VariableSimple metano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Metano");
            metano.Dato = BitConverter.ToSingle(respuesta, offset);
            metano.sincronizar();
            offset += 4;
            VariableSimple etano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Etano");
            etano.Dato = BitConverter.ToSingle(respuesta, offset);
            etano.sincronizar();
            offset += 4;
            VariableSimple propano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Propano");
            propano.Dato = BitConverter.ToSingle(respuesta, offset);
            propano.sincronizar();
            offset += 4;
            VariableSimple isobutano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoButano");
            isobutano.Dato = BitConverter.ToSingle(respuesta, offset);
            isobutano.sincronizar();
            offset += 4;
            VariableSimple nbutano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Butano");
            nbutano.Dato = BitConverter.ToSingle(respuesta, offset);
            nbutano.sincronizar();
            offset += 4;
            VariableSimple isopentano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoPentano");
            isopentano.Dato = BitConverter.ToSingle(respuesta, offset);
            isopentano.sincronizar();
            offset += 4;
            VariableSimple npentano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Pentano");
            npentano.Dato = BitConverter.ToSingle(respuesta, offset);
            npentano.sincronizar();
            offset += 4;
            VariableSimple hexano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Hexano");
            hexano.Dato = BitConverter.ToSingle(respuesta, offset);
            hexano.sincronizar();
            offset += 4;
            VariableSimple heptano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Heptano");
            heptano.Dato = BitConverter.ToSingle(respuesta, offset);
            heptano.sincronizar();
            offset += 4;
            VariableSimple octano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Octano");
            octano.Dato = BitConverter.ToSingle(respuesta, offset);
            octano.sincronizar();
            offset += 4;
            VariableSimple nonano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nonano");
            nonano.Dato = BitConverter.ToSingle(respuesta, offset);
            nonano.sincronizar();
            offset += 4;
            VariableSimple decano = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Decano");
            decano.Dato = BitConverter.ToSingle(respuesta, offset);
            decano.sincronizar();
            offset += 4;
            VariableSimple oxigeno = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "O2");
            oxigeno.Dato = BitConverter.ToSingle(respuesta, offset);
            oxigeno.sincronizar();
            offset += 4;
            VariableSimple co = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO");
            co.Dato = BitConverter.ToSingle(respuesta, offset);
            co.sincronizar();
            offset += 4;
            VariableSimple h2 = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2");
            h2.Dato = BitConverter.ToSingle(respuesta, offset);
            h2.sincronizar();
            offset += 4;
            VariableSimple ar = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Ar");
            ar.Dato = BitConverter.ToSingle(respuesta, offset);
            ar.sincronizar();
            offset += 4;
            return true;
        }

        /// <summary>
        /// Manejador de la función 6 (leer actuales instantáneos).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x06(Byte f, Byte[] respuesta, Correctora c)
        {
            // Field order below follows the device layout, not the display order. For example,
            // battery voltage sits between the hourly and daily volumes.
            int offset = 1;
            VariableSimple presion = (VariableSimple)this.variable("Actuales", "Instantáneos", "Presión");
            presion.Dato = BitConverter.ToSingle(respuesta, offset);
            presion.sincronizar();
            offset += 4;
            VariableSimple temp = (VariableSimple)this.variable("Actuales", "Instantáneos", "Temperatura");
            temp.Dato = BitConverter.ToSingle(respuesta, offset);
            temp.sincronizar();
            offset += 4;
            VariableSimple qc = (VariableSimple)this.variable("Actuales", "Instantáneos", "Caudal corregido");
            qc.Dato = BitConverter.ToSingle(respuesta, offset);
            qc.sincronizar();
            offset += 4;
            VariableSimple q = (VariableSimple)this.variable("Actuales", "Instantáneos", "Caudal sin corregir");
            q.Dato = BitConverter.ToSingle(respuesta, offset);
            q.sincronizar();
            offset += 4;
            VariableSimple fpv = (VariableSimple)this.variable("Actuales", "Instantáneos", "Fpv");
            fpv.Dato = BitConverter.ToSingle(respuesta, offset);
            fpv.sincronizar();
            offset += 4;
            VariableSimple hval = (VariableSimple)this.variable("Actuales", "Instantáneos", "HeatVal");
            hval.Dato = BitConverter.ToSingle(respuesta, offset);
            hval.sincronizar();
            offset += 4;
            VariableSimple spgr = (VariableSimple)this.variable("Actuales", "Instantáneos", "SpGr");
            spgr.Dato = BitConverter.ToSingle(respuesta, offset);
            spgr.sincronizar();
            offset += 4;
            VariableSimple mp = (VariableSimple)this.variable("Actuales", "Instantáneos", "Vol. corregido proyectado");
            mp.Dato = BitConverter.ToSingle(respuesta, offset);
            mp.sincronizar();
            offset += 4;
            VariableSimple vh = (VariableSimple)this.variable("Actuales", "Acumulado Horario", "Vol. corregido acumulado");
            vh.Dato = BitConverter.ToSingle(respuesta, offset);
            vh.sincronizar();
            offset += 4;
            VariableSimple vhnc = (VariableSimple)this.variable("Actuales", "Acumulado Horario", "Vol. s/corregir acumulado");
            vhnc.Dato = BitConverter.ToSingle(respuesta, offset);
            vhnc.sincronizar();
            offset += 4;
            VariableSimple batt = (VariableSimple)this.variable("Actuales", "Instantáneos", "Tensión de Batería"); ;
            batt.Dato = BitConverter.ToSingle(respuesta, offset);
            batt.sincronizar();
            offset += 4;
            VariableSimple vd = (VariableSimple)this.variable("Actuales", "Acumulado Diario", "Vol. corregido acumulado"); ;
            vd.Dato = BitConverter.ToSingle(respuesta, offset);
            vd.sincronizar();
            offset += 4;
            VariableSimple vdnc = (VariableSimple)this.variable("Actuales", "Acumulado Diario", "Vol. s/corregir acumulado"); ;
            vdnc.Dato = BitConverter.ToSingle(respuesta, offset);
            vdnc.sincronizar();
            offset += 4;
            VariableSimple va = (VariableSimple)this.variable("Actuales", "Acumulado Ayer", "Vol. corregido acumulado"); ;
            va.Dato = BitConverter.ToSingle(respuesta, offset);
            va.sincronizar();
            offset += 4;
            VariableSimple vanc = (VariableSimple)this.variable("Actuales", "Acumulado Ayer", "Vol. s/corregir acumulado"); ;
            vanc.Dato = BitConverter.ToSingle(respuesta, offset);
            vanc.sincronizar();
            offset += 4;
            // The four totalized volumes are UInt32 counters, not floats. confeccionarTotalizados
            // prints them without rounding.
            VariableSimple tvc = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. corregido"); ;
            tvc.Dato = BitConverter.ToUInt32(respuesta, offset);
            tvc.sincronizar();
            offset += 4;
            VariableSimple tvnc = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. s/corregir"); ;
            tvnc.Dato = BitConverter.ToUInt32(respuesta, offset);
            tvnc.sincronizar();
            offset += 4;
            VariableSimple tvmc = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. corregido mensual"); ;
            tvmc.Dato = BitConverter.ToUInt32(respuesta, offset);
            tvmc.sincronizar();
            offset += 4;
            VariableSimple tvmnc = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. s/corregir mensual"); ;
            tvmnc.Dato = BitConverter.ToUInt32(respuesta, offset);
            tvmnc.sincronizar();
            offset += 4;
            VariableSimple mps = (VariableSimple)this.variable("Actuales", "Instantáneos", "Vol. s/corregir proyectado");
            mps.Dato = BitConverter.ToSingle(respuesta, offset);
            mps.sincronizar();
            offset += 4;
            VariableSimple fcorr = (VariableSimple)this.variable("Actuales", "Instantáneos", "Factor de corrección total");
            fcorr.Dato = BitConverter.ToSingle(respuesta, offset);
            fcorr.sincronizar();
            offset += 4;
            VariableSimple fpres = (VariableSimple)this.variable("Actuales", "Instantáneos", "Factor de presión");
            fpres.Dato = BitConverter.ToSingle(respuesta, offset);
            fpres.sincronizar();
            offset += 4;
            VariableSimple fTemp = (VariableSimple)this.variable("Actuales", "Instantáneos", "Factor de temperatura");
            fTemp.Dato = BitConverter.ToSingle(respuesta, offset);
            fTemp.sincronizar();
            offset += 4;
            // The last 4 bytes are not mapped. 1 + 24·4 = 97, one less than the 0x62 (98)
            // registered for function 6.
            offset += 4;
            return true;
        }

        /// <summary>
        /// Manejador de la función 7 (leer temperatura).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x07(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple tV = (VariableSimple)this.variable("Actuales", "Instant", "Temp_Inst_Valor");
            tV.Dato = BitConverter.ToSingle(respuesta, offset);
            tV.sincronizar();
            offset += 4;
            VariableSimple tAD = (VariableSimple)this.variable("Actuales", "Instant", "Temp_Inst_AD");
            tAD.Dato = BitConverter.ToUInt16(respuesta, offset);
            tAD.sincronizar();
            offset += 2;
            // 0xFF means frozen; any other byte means not frozen. The response is 1 + 4 + 2 + 1
            // bytes, one less than the 0x09 registered.
            this.temperaturaCongelada = (respuesta[offset] == 0xFF);
            return true;
        }

        /// <summary>
        /// Manejador de la función 8 (leer presión).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x08(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple pV = (VariableSimple)this.variable("Actuales", "Instant", "Pres_Inst_Valor");
            pV.Dato = BitConverter.ToSingle(respuesta, offset);
            pV.sincronizar();
            offset += 4;
            VariableSimple pAD = (VariableSimple)this.variable("Actuales", "Instant", "Pres_Inst_AD");
            pAD.Dato = BitConverter.ToUInt16(respuesta, offset);
            pAD.sincronizar();
            offset += 2;
            // Same flag rule as temperature: only 0xFF counts as frozen.
            this.presionCongelada = (respuesta[offset] == 0xFF);
            return true;
        }

        /// <summary>
        /// Manejador de la función 9 (leer punteros de históricos).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x09(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple pD = (VariableSimple)this.variable("Históricos", "Punteros", "Puntero Diario");
            // Both pointers are signed 16-bit values.
            pD.Dato = BitConverter.ToInt16(respuesta, offset);
            pD.sincronizar();
            offset += 2;
            VariableSimple pH = (VariableSimple)this.variable("Históricos", "Punteros", "Puntero Horario");
            pH.Dato = BitConverter.ToInt16(respuesta, offset);
            pH.sincronizar();
            offset += 2;
            return true;
        }

        /// <summary>
        /// Manejador de la función 16 (escribir calibración de la temperatura).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x10(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Manejador de la función 17 (leer calibración de la temperatura).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x11(Byte f, Byte[] respuesta, Correctora c)
        {
            int points = 5;
            int offset = 1;
            Calibracion calTemp = (Calibracion)this.variable("Calibración", "Calibración Temperatura", "Calibración Temperatura");
            // Previous points are discarded, so the list always holds exactly the 5 points of this
            // response.
            calTemp.BorrarTodasEntradas();
            for (int i = 0; i < points; i++)
            {
                int backOffset = offset;
                String valueIndex = "Temp. " + (i + 1).ToString();
                float value = BitConverter.ToSingle(respuesta, offset);
                // Values arrive in the base unit and are converted to the current unit. Each entry
                // is tagged with that unit's short form.
                value = (float)Unidades.FabricaUnidades.Convertir(this.unidadTempBase, this.unidadTempActual, value);
                // The ADC values come after all five calibration floats. For point i the offset is
                // 1 + 4i + (5 − i)·4 + 2i = 21 + 2i. Point 0 reads bytes 21–22 and point 4 reads
                // bytes 29–30.
                offset += (points - i) * 4;
                offset += i * 2;
                UInt16 adc = BitConverter.ToUInt16(respuesta, offset);
                // Resetting to backOffset + 4 moves to the next float. Without it, the next pass
                // would start after the ADC word.
                offset = backOffset + 4;
                calTemp.agregarEntrada(valueIndex, value, adc, this.unidadTempActual.FormaCorta);
            }
            calTemp.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 20 (congelar la temperatura).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x14(Byte f, Byte[] respuesta, Correctora c)
        {
            // The flag changes only on ACK, and the handler returns true either way.
            if (respuesta[1] == 0x06)
                this.temperaturaCongelada = true;
            return true;
        }

        /// <summary>
        /// Manejador de la función 21 (descongelar la temperatura).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x15(Byte f, Byte[] respuesta, Correctora c)
        {
            // Clears the flag only on ACK.
            if (respuesta[1] == 0x06)
                this.temperaturaCongelada = false;
            return true;
        }

        /// <summary>
        /// Manejador de la función 19 (leer calibración de la Presión).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x13(Byte f, Byte[] respuesta, Correctora c)
        {
            int points = 5;
            int offset = 1;
            Calibracion calPres = (Calibracion)this.variable("Calibración", "Calibración Presión", "Calibración Presión");
            calPres.BorrarTodasEntradas();
            for (int i = 0; i < points; i++)
            {
                int backOffset = offset;
                String valueIndex = "Presión " + (i + 1).ToString();
                float value = BitConverter.ToSingle(respuesta, offset);
                // Pressure points are converted from the base unit to the current pressure unit
                // before being stored.
                value = (float)Unidades.FabricaUnidades.Convertir(this.unidadPresionBase, this.unidadPresionActual, value);
                // This is the same layout as the temperature calibration. Point i's ADC word is at
                // 21 + 2i, so point 2 reads bytes 25–26.
                offset += (points - i) * 4;
                offset += i * 2;
                UInt16 adc = BitConverter.ToUInt16(respuesta, offset);
                // Steps back to the next float of the value block, not past the ADC that was just
                // read.
                offset = backOffset + 4;
                calPres.agregarEntrada(valueIndex, value, adc, this.unidadPresionActual.FormaCorta);
            }
            calPres.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 18 (escribir calibración de la presión).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x12(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Manejador de la función 22 (congelar la presión).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x16(Byte f, Byte[] respuesta, Correctora c)
        {
            // Sets the pressure flag only on ACK.
            if (respuesta[1] == 0x06)
                this.presionCongelada = true;
            return true;
        }

        /// <summary>
        /// Manejador de la función 23 (descongelar la presión).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x17(Byte f, Byte[] respuesta, Correctora c)
        {
            // Clears the pressure flag only on ACK.
            if (respuesta[1] == 0x06)
                this.presionCongelada = false;
            return true;
        }

        /// <summary>
        /// Manejador de la función 14 (escribir fecha y hora).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x0E(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Manejador de la función 15 (leer fecha y hora).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x0F(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple hora = this.variableSimple("Calendario", "Fecha y hora", "Hora correctora");
            // Hour comes before date, the same order as the parameters of function 0x0E.
            hora.Dato = BitConverter.ToSingle(respuesta, offset);
            hora.sincronizar();
            offset += 4;
            VariableSimple fecha = this.variableSimple("Calendario", "Fecha y hora", "Fecha correctora");
            fecha.Dato = BitConverter.ToSingle(respuesta, offset);
            fecha.sincronizar();
            offset += 4;
            return true;
        }

        /// <summary>
        /// Manejador de la función 48 (leer variables del calc&amp;std).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x30(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple vol = (VariableSimple)this.variable("Salidas Digitales", "Corregido", "Volumen");
            vol.Dato = BitConverter.ToSingle(respuesta, offset);
            vol.sincronizar();
            offset += 4;
            VariableSimple dur = (VariableSimple)this.variable("Salidas Digitales", "Corregido", "Duración");
            // Duration is a UInt16 and volume a float, 4 + 2 bytes after the leading byte.
            dur.Dato = BitConverter.ToUInt16(respuesta, offset);
            dur.sincronizar();
            offset += 2;
            return true;
        }

        /// <summary>
        /// Manejador de la función 54 (escribir salidas digitales del standard).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x36(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }
        
        /// <summary>
        /// Manejador de la función 49 (leer variables act corregidas).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x31(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple vol = (VariableSimple)this.variable("Salidas Digitales", "No corregido", "Volumen");
            vol.Dato = BitConverter.ToSingle(respuesta, offset);
            vol.sincronizar();
            offset += 4;
            VariableSimple dur = (VariableSimple)this.variable("Salidas Digitales", "No corregido", "Duración");
            dur.Dato = BitConverter.ToUInt16(respuesta, offset);
            dur.sincronizar();
            offset += 2;
            return true;
        }
        
        /// <summary>
        /// Manejador de la función 55 (escribir salidas digitales no corregidas).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x37(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Manejador de la función 10 (leer histórico diario).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x0A(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista histo = this.HistoricoDiarios;
            // reg labels the record and is not reduced modulo 120. Only the stored pointer wraps,
            // through the setter.
            int reg = this.regHistoricoDiarioUltimo;
            List<Object> entrada = this.tomarEntradaHistorico(reg, respuesta, ref offset);
            // An entry is kept only when its field count equals the list's column count. If it
            // does not match, the record is dropped without notice, but the pointer still
            // advances.
            if(entrada.Count == histo.Columnas.Length)
                histo.AgregarEntrada(entrada.ToArray());
            this.regHistoricoDiarioUltimo++;
            histo.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 42 (leer histórico diario).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x2A(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista histo = this.HistoricoDiarios;
            int reg = this.regHistoricoDiarioUltimo;
            for (int i = 0; i < 4; i++)
            {
                List<Object> entrada = this.tomarEntradaHistorico(reg, respuesta, ref offset);
                if (entrada.Count == histo.Columnas.Length)
                    histo.AgregarEntrada(entrada.ToArray());
                reg++;
            }
            // Goes through the wrapping setter. With the pointer at 118 this stores 2, while the
            // four records are labelled 0118–0121.
            this.regHistoricoDiarioUltimo += 4;
            histo.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 74 (leer histórico diario).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x4A(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista histo = this.HistoricoDiarios;
            int reg = this.regHistoricoDiarioUltimo;
            for (int i = 0; i < 12; i++)
            {
                List<Object> entrada = this.tomarEntradaHistorico(reg, respuesta, ref offset);
                if (entrada.Count == histo.Columnas.Length)
                    histo.AgregarEntrada(entrada.ToArray());
                reg++;
            }
            // Goes through the wrapping setter. With the pointer at 110 this stores 2.
            this.regHistoricoDiarioUltimo += 12;
            histo.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 11 (leer histórico horario).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x0B(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista histo = this.HistoricoHorarios;
            int reg = this.regHistoricoHorarioUltimo;
            List<Object> entrada = this.tomarEntradaHistorico(reg, respuesta, ref offset);
            if (entrada.Count == histo.Columnas.Length)
                histo.AgregarEntrada(entrada.ToArray());
            this.regHistoricoHorarioUltimo++;
            histo.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 43 (leer histórico horario).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x2B(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista histo = this.HistoricoHorarios;
            int reg = this.regHistoricoHorarioUltimo;
            for (int i = 0; i < 4; i++)
            {
                List<Object> entrada = this.tomarEntradaHistorico(reg, respuesta, ref offset);
                if (entrada.Count == histo.Columnas.Length)
                    histo.AgregarEntrada(entrada.ToArray());
                reg++;
            }
            this.regHistoricoHorarioUltimo += 4;
            histo.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 75 (leer histórico horario).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x4B(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableLista histo = this.HistoricoHorarios;
            int reg = this.regHistoricoHorarioUltimo;
            for (int i = 0; i < 12; i++)
            {
                List<Object> entrada = this.tomarEntradaHistorico(reg, respuesta, ref offset);
                if (entrada.Count == histo.Columnas.Length)
                    histo.AgregarEntrada(entrada.ToArray());
                reg++;
            }
            // Goes through the setter, which wraps at 2880.
            this.regHistoricoHorarioUltimo += 12;
            histo.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 12 (escribir grupo puerto).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x0C(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }


        /// <summary>
        /// Manejador de la función 13 (leer grupo puerto).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x0D(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple dirModbus = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Dirección Modbus");
            // Each setting is a single byte, read in the parameter order of function 0x0C.
            dirModbus.Dato = respuesta[offset];
            dirModbus.sincronizar();
            offset++;
            VariableSimple velocidad = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Velocidad");
            velocidad.Dato = respuesta[offset];
            velocidad.sincronizar();
            offset++;
            VariableSimple paridad = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Paridad");
            paridad.Dato = respuesta[offset];
            paridad.sincronizar();
            offset++;
            VariableSimple bitsDatos = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Bits de datos");
            bitsDatos.Dato = respuesta[offset];
            bitsDatos.sincronizar();
            offset++;
            VariableSimple bitStop = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Bit de stop");
            bitStop.Dato = respuesta[offset];
            bitStop.sincronizar();
            offset++;
            VariableSimple modbus = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Modbus");
            modbus.Dato = respuesta[offset];
            modbus.sincronizar();
            offset++;
            VariableSimple tipo = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Tipo");
            tipo.Dato = respuesta[offset];
            tipo.sincronizar();
            offset++;
            VariableSimple activo = (VariableSimple)this.variable("Puertos", "Puerto Esclavo", "Activo");
            activo.Dato = respuesta[offset];
            activo.sincronizar();
            offset++;
            return true;
        }

        /// <summary>
        /// Manejador de la función 44 (leer alarmas).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x2C(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            int registros = 12;
            VariableLista alarmas = (VariableLista)this.variable("Eventos y alarmas", "Alarmas", "Alarmas");
            // The page number is the pointer sent with function 0x2C. It must have been stored
            // before the request.
            alarmas.PaginaActual = this.ultimaPaginaLeidaDeAlarmas;
            alarmas.BorrarTodasEntradas();
            for (Int32 x = 0; x < registros; x++)
            {
                int backOffset = offset;
                Object[] reg = new Object[alarmas.Columnas.Length];
                float f0 = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                float f1 = BitConverter.ToSingle(respuesta, offset) * 100;
                offset += 4;
                if (!Utilidades.esValidaFecha(f0) || !Utilidades.esValidaTiempo(f1))
                    reg[0] = null;
                else
                    reg[0] = Utilidades.convertirFechaHora2DateTime(f0, f1);
                // Skips 9 bytes of the record that the alarm list does not show. The alarm code is
                // the byte at record offset 17.
                offset++;
                offset += 4;
                offset += 4;
                // Codes 20–26 are "low", 30–36 "normal" and 40–45 "high". These are the same
                // numbers as 0x14–0x2D in estadoVariableAlarma. Any other code shows "Ninguno".
                switch(respuesta[offset]) {
                    case 20: reg[1] = "Presión baja"; break;
                    case 21: reg[1] = "Temperatura baja"; break;
                    case 22: reg[1] = "Caudal instantáneo corregido bajo"; break;
                    case 23: reg[1] = "Caudal instantáneo sin corregir bajo"; break;
                    case 24: reg[1] = "Volumen diario bajo"; break;
                    case 25: reg[1] = "Volumen horario bajo"; break;
                    case 26: reg[1] = "Batería Baja"; break;
                    case 30: reg[1] = "Presión normal"; break;
                    case 31: reg[1] = "Temperatura normal"; break;
                    case 32: reg[1] = "Caudal instantáneo corregido normal"; break;
                    case 33: reg[1] = "Caudal instantáneo sin corregir normal"; break;
                    case 34: reg[1] = "Volumen diario normal"; break;
                    case 35: reg[1] = "Volumen horario normal"; break;
                    case 36: reg[1] = "Batería normal"; break;
                    case 40: reg[1] = "Presión alta"; break;
                    case 41: reg[1] = "Temperatura alta"; break;
                    case 42: reg[1] = "Caudal instantáneo corregido alta"; break;
                    case 43: reg[1] = "Caudal instantáneo sin corregir alta"; break;
                    case 44: reg[1] = "Volumen diario alta"; break;
                    case 45: reg[1] = "Volumen horario alta"; break;    
                    default: reg[1] = "Ninguno"; break;
                }
                offset++;
                alarmas.AgregarEntrada(reg);
                // The same array is added to the page list and to the audit list that
                // reporteAuditable cleared.
                this.auditAlarmas.AgregarEntrada(reg);
                // Keeps a fixed 18-byte stride per record. The reads above consume 4 + 4 + 1 + 4 +
                // 4 + 1 = 18 bytes, so this adds 0 now. It still keeps all 12 records aligned if
                // those reads change.
                offset += 18 - (offset - backOffset);
            }
            alarmas.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 41 (leer eventos).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x29(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            int registros = 12;
            // The audit list is looked up by the name given in agregarAlarmasEventos. grdEventos
            // is the page shown to the user, and both receive the same array.
            VariableLista eventos = this.variableLista("Eventos y alarmas", "Internas", "auditEventos");
            VariableLista grdEventos = (VariableLista)this.variable("Eventos y alarmas", "Eventos", "Eventos");
            grdEventos.PaginaActual = this.ultimaPaginaLeidaDeEventos;
            grdEventos.BorrarTodasEntradas();
            for (Int32 x = 0; x < registros; x++)
            {
                int backOffset = offset;
                Object[] reg = new Object[grdEventos.Columnas.Length];
                float f0 = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                float f1 = BitConverter.ToSingle(respuesta, offset) * 100;
                offset += 4;
                if (!Utilidades.esValidaFecha(f0) || !Utilidades.esValidaTiempo(f1))
                    reg[0] = null;
                else
                    reg[0] = Utilidades.convertirFechaHora2DateTime(f0, f1);
                // Previous and new values are read as raw floats. Only event 1/10 below replaces
                // them with labels.
                reg[2] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                reg[3] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                Byte evento = respuesta[offset];
                switch (evento)
                {
                    case 1: reg[1] = "Cambio"; break;
                    case 2: reg[1] = "Calibración"; break;
                    case 3: reg[1] = "Sistema"; break;
                    default: reg[1] = "Ninguno"; break;
                }
                offset++;
                Byte eventoTipo = respuesta[offset];
                // This stays when the subtype has no label for its event type.
                reg[4] = "Evento inválido";
                switch (evento)
                {
                    case 1:
                        switch (eventoTipo) 
                        {
                            case 1: reg[4] = "Presión Base"; break;
                            case 2: reg[4] = "Temperatura Base"; break;
                            case 3: reg[4] = "Presión Atmosférica"; break;
                            case 4: reg[4] = "Tipo de presión estática"; break;
                            case 5: reg[4] = "Límite inferior de presión "; break;
                            case 6: reg[4] = "Hora de contrato"; break;
                            case 7: reg[4] = "Diámetro de placa"; break;
                            case 8: reg[4] = "Diámetro de caño"; break;
                            case 9: reg[4] = "Factor de corrección"; break;
                            case 10: 
                                reg[4] = "Entrada de pulsos (alta / baja frecuencia)"; 
                                // Event type 1 always sets reg[1] to "Cambio", so this branch
                                // runs. Only 0 and 255 become labels; any other value stays a
                                // float.
                                if ((String)reg[1] == "Cambio")
                                {
                                    // Unboxes the float stored at reg[2] above.
                                    if ((float)reg[2] == 0.0)
                                        reg[2] = "Baja frecuencia";
                                    else if ((float)reg[2] == 255.0)
                                        reg[2] = "Alta frecuencia";
                                    if ((float)reg[3] == 0.0)
                                        reg[3] = "Baja frecuencia";
                                    else if ((float)reg[3] == 255.0)
                                        reg[3] = "Alta frecuencia";
                                }
                                break;
                            case 11: reg[4] = "Preset de pulsos"; break;
                            case 12: reg[4] = "Fecha y hora"; break;
                            case 13: reg[4] = "Límite inferior de temperatura"; break;
                            case 14: reg[4] = "Límite superior de temperatura"; break;
                            case 15: reg[4] = "Límite inferior de presión estática"; break;
                            case 16: reg[4] = "Límite superior de presión estática"; break;
                            case 17: reg[4] = "Límite inferior de presión diferencial"; break;
                            case 18: reg[4] = "Límite superior de presión diferencial"; break;
                            case 19: reg[4] = "Cromatografía (En línea / Fija)"; break;
                            case 20: reg[4] = "Master MVS (Activo / No activo)"; break;
                            case 21: reg[4] = "Master - Registro Presión"; break;
                            case 22: reg[4] = "Master - Registro Temperatura"; break;
                            case 23: reg[4] = "Master - Registro Presión Diferencial"; break;
                            case 24: reg[4] = "Master - Registro Caudal sin corregir"; break;
                            case 25: reg[4] = "Master - Unidades Presión"; break;
                            case 26: reg[4] = "Master - Unidades Temperatura"; break;
                            case 27: reg[4] = "Master - Unidades Presión Diferencial"; break;
                            case 28: reg[4] = "Master - Unidades Caudal sin corregir"; break;
                            case 29: reg[4] = "Cromatografía fija"; break;
                        }
                        break;
                    case 2:
                        switch (eventoTipo) 
                        {
                            case 1: reg[4] = "Transmisor de Temperatura"; break;
                            case 2: reg[4] = "Transmisor de Presión"; break;
                            case 3: reg[4] = "Transmisor de Presión Diferencial"; break;
                        }
                        break;
                    case 3:
                        switch (eventoTipo)
                        {
                            case 1: reg[4] = "Reinicio (arranque)"; break;
                            default:; break;
                        }
                        break;
                }
                offset++;
                grdEventos.AgregarEntrada(reg);
                eventos.AgregarEntrada(reg);
                // Each event record also takes 18 bytes (4 + 4 + 4 + 4 + 1 + 1), so this adds 0.
                // It realigns the stride for the 12 records.
                offset += 18 - (offset - backOffset);
            }
            grdEventos.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 66 (leer configuración de alarmas).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x42(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            ConfigAlarmas configAlarmas = (ConfigAlarmas)this.variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas");
            configAlarmas.BorrarTodasEntradas();
            List<Object[]> datos = new List<Object[]>();
            // Six rows in fixed order: pressure, temperature, Qstd, Qact, daily volume, hourly
            // volume. confeccionarAlarmas reads them by index 0–5 in this order.
            for (Int32 x = 0; x < 6; x++)
                datos.Add(new Object[5]);
            datos[0][0] = "Presión";
            datos[1][0] = "Temperatura";
            datos[2][0] = "Qstd";
            datos[3][0] = "Qact";
            datos[4][0] = "Volumen Diario";
            datos[5][0] = "Volumen Horario";
            for (Int32 x = 0; x < 6; x++)
            {
                // The first block of six floats goes to column 1 and the second block to column 2.
                // Then come six state bytes: 1 + 24 + 24 + 6 = 55 bytes.
                datos[x][1] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
            }
            for (Int32 x = 0; x < 6; x++)
            {
                datos[x][2] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
            }
            for (Int32 x = 0; x < 6; x++)
            {
                datos[x][3] = this.estadoVariableAlarma(respuesta[offset]);
                offset++;
            }
            datos[0][4] = "bar";
            datos[1][4] = "ºC";
            datos[2][4] = "m³/h";
            datos[3][4] = "m³/h";
            datos[4][4] = "m³";
            datos[5][4] = "m³";
            foreach (Object[] item in datos)
                configAlarmas.agregarEntrada((String)item[0], (float)item[1], (float)item[2], (String)item[3], (String)item[4]);
            configAlarmas.sincronizar();
            return true;
        }

        /// <summary>
        /// Convierte un valor de estado de alarma en una cadena de caracteres entendible.
        /// </summary>
        /// <param name="p">Número de la alarma.</param>
        /// <returns>Cadena de caracteres.</returns>
        protected virtual String estadoVariableAlarma(byte p)
        {
            String rv = "";
            switch (p)
            {
                case 0x01: rv = "Sensor de presion desconectado"; break;
                case 0x02: rv = "Sensor de presion conectado"; break;
                case 0x03: rv = "Sensor de presion fuera de rango"; break;
                case 0x04: rv = "Sensor de presion diferencial desconectado"; break;
                case 0x05: rv = "Sensor de presion diferencial conectado"; break;
                case 0x06: rv = "Sensor de presion diferencial fuera de rango"; break;
                case 0x07: rv = "Sensor de temperatura desconectado"; break;
                case 0x08: rv = "Sensor de temperatura conectado"; break;
                case 0x09: rv = "Sensor de temperatura fuera de rango"; break;
                case 0x0A: rv = "Falla comunicación con cromatografo"; break;
                case 0x0B: rv = "Comunicación con cromatografo normal"; break;
                case 0x14: rv = "Presion baja"; break;
                case 0x15: rv = "Temperatura baja"; break;
                case 0x16: rv = "Caudal instantaneo corregido bajo"; break;
                case 0x17: rv = "Caudal instantaneo sin corregir bajo"; break;
                case 0x18: rv = "Volumen diario bajo"; break;
                case 0x19: rv = "Volumen horario bajo"; break;
                case 0x1A: rv = "Bateria Baja"; break;
                case 0x1E: rv = "Presion normal"; break;
                case 0x1F: rv = "Temperatura normal"; break;
                case 0x20: rv = "Caudal instantaneo corregido normal"; break;
                case 0x21: rv = "Caudal instantaneo sin corregir normal"; break;
                case 0x22: rv = "Volumen diario normal"; break;
                case 0x23: rv = "Volumen horario normal"; break;
                case 0x28: rv = "Presion alta"; break;
                case 0x29: rv = "Temperatura alta"; break;
                case 0x2A: rv = "Caudal instantaneo corregido alto"; break;
                case 0x2B: rv = "Caudal instantaneo sin corregir alto"; break;
                case 0x2C: rv = "Volumen diario alto"; break;
                case 0x2D: rv = "Volumen horario alto"; break;
                // Any code not listed, such as 0x0C–0x13, shows "Inválido".
                default: rv = "Inválido"; break;
            }
            return rv;
        }

        /// <summary>
        /// Manejador de la función 67 (escribir configuración de alarmas).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x43(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Manejador de la función 80 (escribir clear cuentas del display).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x50(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            // Function 0x50 has no parameters, so there is nothing to sync on ACK.
            if (respuesta[1] != 0x06)
                r = false;
            return r;
        }

        /// <summary>
        /// Manejador de la función 81 (leer variables del display).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x51(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple fiCorr = (VariableSimple)this.variable("Display", "Variables", "Caudal instantáneo corregido");
            // One byte per flag, 23 in total.
            fiCorr.Dato = respuesta[offset];
            fiCorr.sincronizar();
            offset++;
            VariableSimple fiSCorr = (VariableSimple)this.variable("Display", "Variables", "Caudal instantáneo sin corregir");
            fiSCorr.Dato = respuesta[offset];
            fiSCorr.sincronizar();
            offset++;
            VariableSimple fvdc = (VariableSimple)this.variable("Display", "Variables", "Volumen diario corregido");
            fvdc.Dato = respuesta[offset];
            fvdc.sincronizar();
            offset++;
            VariableSimple fvdsc = (VariableSimple)this.variable("Display", "Variables", "Volumen diario sin corregir");
            fvdsc.Dato = respuesta[offset];
            fvdsc.sincronizar();
            offset++;
            VariableSimple fvac = (VariableSimple)this.variable("Display", "Variables", "Volumen ayer corregido");
            fvac.Dato = respuesta[offset];
            fvac.sincronizar();
            offset++;
            VariableSimple fvasc = (VariableSimple)this.variable("Display", "Variables", "Volumen ayer sin corregir");
            fvasc.Dato = respuesta[offset];
            fvasc.sincronizar();
            offset++;
            VariableSimple fvtc = (VariableSimple)this.variable("Display", "Variables", "Volumen totalizado corregido");
            fvtc.Dato = respuesta[offset];
            fvtc.sincronizar();
            offset++;
            VariableSimple fvtsc = (VariableSimple)this.variable("Display", "Variables", "Volumen totalizado sin corregir");
            fvtsc.Dato = respuesta[offset];
            fvtsc.sincronizar();
            offset++;
            VariableSimple fvtmc = (VariableSimple)this.variable("Display", "Variables", "Volumen totalizado mes corregido");
            fvtmc.Dato = respuesta[offset];
            fvtmc.sincronizar();
            offset++;
            VariableSimple fvtmsc = (VariableSimple)this.variable("Display", "Variables", "Volumen totalizado mes sin corregir");
            fvtmsc.Dato = respuesta[offset];
            fvtmsc.sincronizar();
            offset++;
            VariableSimple fvpc = (VariableSimple)this.variable("Display", "Variables", "Volumen proyectado corregido");
            fvpc.Dato = respuesta[offset];
            fvpc.sincronizar();
            offset++;
            VariableSimple fvpsc = (VariableSimple)this.variable("Display", "Variables", "Volumen proyectado sin corregir");
            fvpsc.Dato = respuesta[offset];
            fvpsc.sincronizar();
            offset++;
            VariableSimple fp = (VariableSimple)this.variable("Display", "Variables", "Presión");
            fp.Dato = respuesta[offset];
            fp.sincronizar();
            offset++;
            VariableSimple ft = (VariableSimple)this.variable("Display", "Variables", "Temperatura");
            ft.Dato = respuesta[offset];
            ft.sincronizar();
            offset++;
            VariableSimple fpc = (VariableSimple)this.variable("Display", "Variables", "Poder calorífico");
            fpc.Dato = respuesta[offset];
            fpc.sincronizar();
            offset++;
            VariableSimple ftb = (VariableSimple)this.variable("Display", "Variables", "Tensión de batería");
            ftb.Dato = respuesta[offset];
            ftb.sincronizar();
            offset++;
            VariableSimple fcm = (VariableSimple)this.variable("Display", "Variables", "Contador mecánico medidor");
            fcm.Dato = respuesta[offset];
            fcm.sincronizar();
            offset++;
            VariableSimple ff = (VariableSimple)this.variable("Display", "Variables", "Fecha");
            ff.Dato = respuesta[offset];
            ff.sincronizar();
            offset++;
            VariableSimple fh = (VariableSimple)this.variable("Display", "Variables", "Hora");
            fh.Dato = respuesta[offset];
            fh.sincronizar();
            offset++;
            VariableSimple ffc = (VariableSimple)this.variable("Display", "Variables", "Factor de corrección total");
            ffc.Dato = respuesta[offset];
            ffc.sincronizar();
            offset++;
            VariableSimple ffp = (VariableSimple)this.variable("Display", "Variables", "Factor de presión");
            ffp.Dato = respuesta[offset];
            ffp.sincronizar();
            offset++;
            VariableSimple fft = (VariableSimple)this.variable("Display", "Variables", "Factor de temperatura");
            fft.Dato = respuesta[offset];
            fft.sincronizar();
            offset++;
            VariableSimple ffpv2 = (VariableSimple)this.variable("Display", "Variables", "Fpv2");
            ffpv2.Dato = respuesta[offset];
            ffpv2.sincronizar();
            offset++;
            return true;
        }

        /// <summary>
        /// Manejador de la función 82 (escribir variables del display).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x52(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Manejador de la función 83 (escribir totalizados).
        /// </summary>
        /// <param name="f">Número de función.</param>
        /// <param name="respuesta">Buffer con los datos de la respuesta.</param>
        /// <param name="c">Referencia a la función este metodo recibe la función de reintegro que actualmente se está ejecutando.</param>
        /// <returns></returns>
        protected virtual bool manejador0x53(Byte f, Byte[] respuesta, Correctora c)
        {
            bool r = true;
            if (respuesta[1] != 0x06)
                r = false;
            else
                this.syncFuncParams(f);
            return r;
        }

        /// <summary>
        /// Petición de un reintento de envío por parte de la correctora. Lo realiza el objeto. No debe llamarse por fuera.
        /// </summary>
        /// <param name="funcion">Función que se repite.</param>
        /// <param name="retries">Número de reintento.</param>
        protected void requestRetries(Byte funcion, int retries)
        {
            // From the second retry of any function other than login, a login is queued at high
            // priority. Excluding 0x01 keeps login retries from queueing more logins.
            if (retries >= 2 && funcion != 0x01)
                this.ejecutarFuncion(0x01, PrioridadEjecucion.Alta, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Sincroniza los parámetros de una función.
        /// </summary>
        /// <param name="f">Función a sincronizar.</param>
        protected void syncFuncParams(byte f)
        {
            // Does nothing when f is not registered. Otherwise it calls sincronizar on every
            // parameter of the function.
            if (this.existeFuncion(f))
                foreach (Variable var in this.funcion(f).Parametros)
                    var.sincronizar();
        }
        #endregion AUXILIARES

    }
}
