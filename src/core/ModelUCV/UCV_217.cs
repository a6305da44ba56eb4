/*
 * Models the UCV-217 corrector on top of UCV_117_Ver02. The agregar* setup methods build a tree of
 * variables, each found by facility, group and name, and tie protocol function numbers and group
 * read/write codes to those variables. Requests go out through ejecutarFuncion, and each
 * manejador0xNN decodes the reply bytes, starting after the first byte, into the same variables
 * and then calls sincronizar. Properties such as the passwords, history pointers and calibration
 * curve read back those shared variables. The history pointers from function 0x09 must be loaded
 * before the last-record reads and the date-to-slot translations, because both subtract from them.
 */
namespace Correctoras.src.core.ModelUCV
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Text;
    using Correctoras.src.core.ModelCFI;
    using Correctoras.src.core.ModelUCV.Calib;
    using Correctoras.src.core.Unidades;

    /// <summary>
    /// Many overrides below forward to the base class unchanged. The members that change behaviour
    /// include the configuration, port and calibration setup, login, the history slot translations
    /// and the handlers for 0x03, 0x09, 0x0D, 0x1B and 0x29.
    /// </summary>
    public class UCV_217 : UCV_117_Ver02
    {
        public const int CantidadRegHistMensuales = 3600;
        public const int CantidadRegHistMinutos = 172800;

        public override int major()
        {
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
            return 0;
        }

        /// <summary>
        /// Reads and writes the administrator password variable, which function 0x01 sends and
        /// manejador0x03 fills from 8 device bytes. The getter returns an empty string while the
        /// variable has no value. The setter changes only the local value and does not call
        /// sincronizar, unlike login.
        /// </summary>
        public string PasswordAdmin
        {
            get
            {
                string pass = "";
                VariableSimple vs = this.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador");
                if (vs.Dato != null)
                {
                    pass = (string)vs.Dato;
                }
                return pass;
            }

            set
            {
                this.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador").Dato = value;
            }
        }

        /// <summary>
        /// Same pattern for the operator password, which manejador0x03 reads from offset 64 and
        /// which function 0x02 includes among its variables.
        /// </summary>
        public string PasswordOpera
        {
            get
            {
                string pass = "";
                VariableSimple vs = this.variableSimple("Cálculo y Sistema", "Contraseña", "Operador");
                if (vs.Dato != null)
                {
                    pass = (string)vs.Dato;
                }
                return pass;
            }

            set
            {
                this.variableSimple("Cálculo y Sistema", "Contraseña", "Operador").Dato = value;
            }
        }

        /// <summary>
        /// The pointer is stored as a boxed short by manejador0x09, so the unboxing cast matches
        /// it. Until that reply arrives the property returns 0, and traducirDiario and
        /// esRegistroDiarioUltimoGrabado, which subtract 1, then work from -1.
        /// </summary>
        public short PunteroHistoricoDiario
        {
            get
            {
                VariableSimple vs = this.variableSimple("Históricos", "Internas", "Puntero Diario");
                if (vs.Dato != null)
                {
                    return (short)vs.Dato;
                }

                return 0;
            }
        }

        /// <summary>
        /// Hourly counterpart of PunteroHistoricoDiario, used by traducirHorario. It also returns 0
        /// until the first 0x09 reply.
        /// </summary>
        public short PunteroHistoricoHorario
        {
            get
            {
                VariableSimple vs = this.variableSimple("Históricos", "Internas", "Puntero Horario");
                if (vs.Dato != null)
                {
                    return (short)vs.Dato;
                }

                return 0;
            }
        }

        /// <summary>
        /// Monthly history list, registered by agregarHistoricos with 120 rows. agregarHistoricos
        /// uses this property to assign the column units right after registering the list.
        /// </summary>
        public VariableLista HistoricoMensual
        {
            get
            {
                return (VariableLista)this.variable("Históricos", "Mensuales", "Mensuales");
            }
        }

        /// <summary>
        /// Minute history list, registered by agregarHistoricos with CantidadRegHistHorarios rows
        /// and the same column layout as the monthly list.
        /// </summary>
        public VariableLista HistoricoMinuto
        {
            get
            {
                return (VariableLista)this.variable("Históricos", "Minutos", "Minutos");
            }
        }

        /// <summary>
        /// Auxiliary-pressure curve created in agregarCalibracion. confeccionarCalbPressAux reads
        /// its five points through this property.
        /// </summary>
        public CalibPresAux CalibracionPresionAux
        {
            get { return (CalibPresAux)this.variable("Calibración", "Calib. Presión Auxiliar", "Curva calibración"); }
        }

        /// <summary>
        /// Frames for this model are validated with CRC16, which is passed to the base constructor.
        /// leerTodaConfiguracion and leerCalibPressAux also force CRC16, whatever argument they
        /// receive.
        /// </summary>
        public UCV_217(
            string com,
            int baudRate,
            int dataBit,
            Parity parity,
            StopBits stop,
            bool trabajarSinConexion) : base(com, baudRate, dataBit, parity, stop, trabajarSinConexion, src.core.enums.TipoValidTrama.CRC16)
        {
            this.Nombre = "UCV-217";
        }

        /// <summary>
        /// Function 0x01 carries only the administrator password variable, so login only has to
        /// fill that variable before it executes 0x01.
        /// </summary>
        public override void agregarFuncionDeLogin()
        {
            Funcion f = this.crearFuncion(0x01, 3, new Variable[] { this.variable("Cálculo y Sistema", "Contraseña", "Administrador") });
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x01, this.manejador0x01);
        }

        public override void cambiarFecha(float f)
        {
            base.cambiarFecha(f);
        }

        public override void cambiarHora(float f)
        {
            base.cambiarHora(f);
        }

        public override void cancelarDescargaHistorico()
        {
            base.cancelarDescargaHistorico();
        }

        public override void conectar()
        {
            base.conectar();
        }

        public override void conectar(string com)
        {
            base.conectar(com);
        }

        public override void confeccionarAuditable(Reporte r)
        {
            base.confeccionarAuditable(r);
        }

        public override void congelarPresion()
        {
            base.congelarPresion();
        }

        public override void congelarTemperatura()
        {
            base.congelarTemperatura();
        }

        public override Grupo cromatografia()
        {
            return base.cromatografia();
        }

        public override void desconectar()
        {
            base.desconectar();
        }

        public override void descongelarPresion()
        {
            base.descongelarPresion();
        }

        public override void descongelarTemperatura()
        {
            base.descongelarTemperatura();
        }

        /// <summary>
        /// Callers that leave out valTipo get LRC here. The CRC16 chosen in the constructor is not
        /// applied by this override.
        /// </summary>
        public override void ejecutarFuncion(byte numero, int timeOut, PrioridadEjecucion p, src.core.enums.TipoValidTrama valTipo = src.core.enums.TipoValidTrama.LRC)
        {
            base.ejecutarFuncion(numero, timeOut, p, valTipo);
        }

        public override void enviarConfigAlarmas()
        {
            base.enviarConfigAlarmas();
        }

        public override void escribirCalibPresion()
        {
            base.escribirCalibPresion();
        }

        public override void escribirCalibTemperatura()
        {
            base.escribirCalibTemperatura();
        }

        public override void escribirTodaConfiguracion(bool escribirCalibs, src.core.enums.TipoValidTrama valTipo = src.core.enums.TipoValidTrama.LRC)
        {
            base.escribirTodaConfiguracion(escribirCalibs, valTipo);
        }

        public override bool estoyDescargandoHistoricos()
        {
            return base.estoyDescargandoHistoricos();
        }

        //
        // Resumen:
        //     Permite acceder al valor registroHistoricoMensualDesde, que es el valor corregido
        //     de la posición dentro del historico donde se encuentra el registro mas antiguo.
        //
        // Valor de propiedad:
        //     Valor de la posición del registro mas antiguo dentro del registro cíclico.
        //
        // Comentarios:
        //     Retornará 0 en caso de que ocurra un error.
        //     Se utiliza internamente por los métodos para relacionar posiciones cicliclas
        //     con fechas relativas.
        public virtual short regHistoricoMensualDesde
        {
            get
            {
                short valor = 0;

                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Mensuales_registro_desde");
                if (v.Dato != null)
                {
                    valor = (short)v.Dato;
                }

                return valor;
            }

            // Stores the value exactly as given; only the Ultimo setters wrap their value.
            set
            {
                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Mensuales_registro_desde");
                v.Dato = value;
            }
        }

        //
        // Resumen:
        //     Permite acceder al valor registroHistoricoMensualHasta, que es el valor corregido
        //     de la posición del registro mas actualizado.
        //
        // Valor de propiedad:
        //     Valor de la posición del registro mas actualizado.
        //
        // Comentarios:
        //     Retornará 0 en caso de que ocurra un error.
        //     Se utiliza internamente por los métodos para relacionar posiciones cicliclas
        //     con fechas relativas.
        public virtual short regHistoricoMensualHasta
        {
            get
            {
                short valor = 0;

                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Mensuales_registro_hasta");
                if (v.Dato != null)
                {
                    valor = (short)v.Dato;
                }

                return valor;
            }

            set
            {
                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Mensuales_registro_hasta");
                v.Dato = value;
            }
        }

        //
        // Resumen:
        //     Permite acceder al valor registroHistoricoMensualUltimo, que es la posición
        //     del mas nuevo dentro del histórico cíclico.
        //
        // Valor de propiedad:
        //     Valor de la posición de la posición de registro mas actualizado.
        //
        // Comentarios:
        //     Retornará 0 en caso de que ocurra un error.
        //     Se utiliza internamente por los métodos para relacionar posiciones cicliclas
        //     con fechas relativas.
        public virtual short regHistoricoMensualUltimo
        {
            get
            {
                short valor = 0;

                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Mensuales_registro_ultimo");
                if (v.Dato != null)
                {
                    valor = (short)v.Dato;
                }

                return valor;
            }

            set
            {
                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Mensuales_registro_ultimo");
                // Wraps the value into the 120-row monthly list: 125 is stored as 5 and 120 as 0.
                // The C# remainder keeps the sign, so -1 stays -1.
                v.Dato = (short)(value % 120);
            }
        }

        //
        // Resumen:
        //     Permite acceder al valor registroHistoricoMinutosDesde, que es el valor corregido
        //     de la posición dentro del historico donde se encuentra el registro mas antiguo.
        //
        // Valor de propiedad:
        //     Valor de la posición del registro mas antiguo dentro del registro cíclico.
        //
        // Comentarios:
        //     Retornará 0 en caso de que ocurra un error.
        //     Se utiliza internamente por los métodos para relacionar posiciones cicliclas
        //     con fechas relativas.
        public virtual short regHistoricoMinutosDesde
        {
            get
            {
                short valor = 0;

                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Minutos_registro_desde");
                if (v.Dato != null)
                {
                    valor = (short)v.Dato;
                }

                return valor;
            }

            // Stored unchanged, like the other Desde and Hasta setters.
            set
            {
                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Minutos_registro_desde");
                v.Dato = value;
            }
        }

        //
        // Resumen:
        //     Permite acceder al valor registroHistoricoMinutosHasta, que es el valor corregido
        //     de la posición del registro mas actualizado.
        //
        // Valor de propiedad:
        //     Valor de la posición del registro mas actualizado.
        //
        // Comentarios:
        //     Retornará 0 en caso de que ocurra un error.
        //     Se utiliza internamente por los métodos para relacionar posiciones cicliclas
        //     con fechas relativas.
        public virtual short regHistoricoMinutosHasta
        {
            get
            {
                short valor = 0;

                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Minutos_registro_hasta");
                if (v.Dato != null)
                {
                    valor = (short)v.Dato;
                }

                return valor;
            }

            set
            {
                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Minutos_registro_hasta");
                v.Dato = value;
            }
        }

        //
        // Resumen:
        //     Permite acceder al valor registroHistoricoMinutosUltimo, que es la posición
        //     del mas nuevo dentro del histórico cíclico.
        //
        // Valor de propiedad:
        //     Valor de la posición del registro mas actualizado.
        //
        // Comentarios:
        //     Retornará 0 en caso de que ocurra un error.
        //     Se utiliza internamente por los métodos para relacionar posiciones cicliclas
        //     con fechas relativas.
        public virtual short regHistoricoMinutosUltimo
        {
            get
            {
                short valor = 0;

                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Minutos_registro_ultimo");
                if (v.Dato != null)
                {
                    valor = (short)v.Dato;
                }

                return valor;
            }

            set
            {
                VariableSimple v = (VariableSimple)this.variable("Históricos", "Internas", "Minutos_registro_ultimo");
                // Wraps the value by CantidadRegHistHorarios, which is also the row count
                // agregarHistoricos gives the minute list.
                v.Dato = (short)(value % UCV_217.CantidadRegHistHorarios);
            }
        }

        public override float fecha()
        {
            return base.fecha();
        }

        public override DateTime fechaHora()
        {
            return base.fechaHora();
        }

        public override void FinalFuncionOk(byte[] response)
        {
            base.FinalFuncionOk(response);
        }

        /// <summary>
        /// Returns the firmware float that manejador0x03 decodes at offset 53, or 0 before the
        /// first configuration read.
        /// </summary>
        public override float firmware()
        {
            float firm = 0;
            VariableSimple vs = (VariableSimple)this.variable("Cálculo y Sistema", "Equipo", "Versión de Firmware");
            if (vs.Dato != null)
            {
                firm = (float)vs.Dato;
            }

            return firm;
        }

        public override void forzarNormalizacion()
        {
            base.forzarNormalizacion();
        }

        public override void forzarSincronizacion()
        {
            base.forzarSincronizacion();
        }

        public override float hora()
        {
            return base.hora();
        }

        public override void leerAlarmas(short pagina)
        {
            base.leerAlarmas(pagina);
        }

        public override void leerCalibPresion(src.core.enums.TipoValidTrama valTipo = src.core.enums.TipoValidTrama.LRC)
        {
            base.leerCalibPresion(valTipo);
        }

        public override void leerCalibTemperatura(src.core.enums.TipoValidTrama valTipo = src.core.enums.TipoValidTrama.LRC)
        {
            base.leerCalibTemperatura(valTipo);
        }

        public override void leerConfiguracionAlarmas(src.core.enums.TipoValidTrama valTipo = src.core.enums.TipoValidTrama.LRC)
        {
            base.leerConfiguracionAlarmas(valTipo);
        }

        public override void leerEventos(short pagina)
        {
            base.leerEventos(pagina);
        }

        public override void leerPunterosDeHistoricos(src.core.enums.TipoValidTrama valTipo = src.core.enums.TipoValidTrama.LRC)
        {
            base.leerPunterosDeHistoricos(valTipo);
        }

        public override bool leerRegistrosHistoricosDiarios(short desde, short hasta)
        {
            return base.leerRegistrosHistoricosDiarios(desde, hasta);
        }

        public override bool leerRegistrosHistoricosDiariosPorFecha(DateTime desde, DateTime hasta)
        {
            return base.leerRegistrosHistoricosDiariosPorFecha(desde, hasta);
        }

        public override bool leerRegistrosHistoricosHorarios(short desde, short hasta)
        {
            return base.leerRegistrosHistoricosHorarios(desde, hasta);
        }

        public override bool leerRegistrosHistoricosHorariosPorFecha(DateTime desde, DateTime hasta)
        {
            return base.leerRegistrosHistoricosHorariosPorFecha(desde, hasta);
        }

        public virtual bool leerRegistrosHistoricosMinutos(short desde, short hasta)
        {
            return true;
        }

        public virtual bool leerRegistrosHistoricosMinutoPorFecha(DateTime desde, DateTime hasta)
        {
            return true;
        }

        public virtual bool leerRegistrosHistoricosMensuales(short desde, short hasta)
        {
            return true;
        }

        public bool leerRegistrosHistoricosMensualesPorFecha(DateTime desde, DateTime hasta)
        {
            return true;
        }

        /// <summary>
        /// Always reads with CRC16, matching the constructor; the valTipo argument is not passed
        /// on.
        /// </summary>
        public override void leerTodaConfiguracion(src.core.enums.TipoValidTrama valTipo = src.core.enums.TipoValidTrama.LRC)
        {
            base.leerTodaConfiguracion(src.core.enums.TipoValidTrama.CRC16);
        }

        /// <summary>
        /// Requests function 0x1B with CRC16. Its reply, the five-point auxiliary curve, is decoded
        /// by manejador0x1B.
        /// </summary>
        protected override void leerCalibPressAux(src.core.enums.TipoValidTrama valTipo)
        {
            this.ejecutarFuncion(0x1B, src.core.enums.TipoValidTrama.CRC16);
        }

        protected override void leerCeroSpanPressAux(src.core.enums.TipoValidTrama valTipo)
        {
        }

        public override void leerPresionAux(src.core.enums.TipoValidTrama valTipo)
        {
        }

        /// <summary>
        /// Writes the password into the administrator variable and synchronizes it before sending
        /// 0x01, because function 0x01 is built on that variable. The caller's valTipo is used, and
        /// it defaults to LRC.
        /// </summary>
        public override void login(string password, src.core.enums.TipoValidTrama valTipo = src.core.enums.TipoValidTrama.LRC)
        {
            VariableSimple dato = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Administrador");
            dato.Dato = password;
            dato.sincronizar();
            this.ejecutarFuncion(0x01, valTipo);
        }

        public override bool manejador0x01(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x01(f, respuesta, c);
        }

        public override float noNormalizado()
        {
            return base.noNormalizado();
        }

        public override void normalizarPorMetano()
        {
            base.normalizarPorMetano();
        }

        public override bool puedeEscribirMedidor(out string errorMsg)
        {
            return base.puedeEscribirMedidor(out errorMsg);
        }

        public override bool puedeEscribirPresionTemperatura(out string errorMsg)
        {
            return base.puedeEscribirPresionTemperatura(out errorMsg);
        }

        public override void refrescarUltimasAlarmas()
        {
            base.refrescarUltimasAlarmas();
        }

        public override void refrescarUltimosEventos()
        {
            base.refrescarUltimosEventos();
        }

        public override Reporte reporteAuditable()
        {
            return base.reporteAuditable();
        }

        /// <summary>
        /// Maps a date to its slot in the circular daily history. It starts from the newest slot
        /// (PunteroHistoricoDiario − 1), steps back one slot for each whole day between the newest
        /// record's date and the target, and wraps into 0..CantidadRegHistDiarios − 1. With pointer
        /// 10 and a target 12 days older, 9 − 12 = −3, the remainder stays −3, and the result is
        /// CantidadRegHistDiarios − 3. TimeSpan.Days drops partial days, so 2 days 20 hours counts
        /// as 2.
        /// </summary>
        public override int traducirDiario(DateTime fecha)
        {
            int posicionPunteroHistoricoDiario = this.PunteroHistoricoDiario - 1;
            DateTime fechaUltimoRegistro = this.FechaRegistroUltimoPunteroDiarioGrabado;
            TimeSpan tDiferencia = fechaUltimoRegistro.Subtract(fecha);
            int retorno = posicionPunteroHistoricoDiario - tDiferencia.Days;

            retorno %= CantidadRegHistDiarios;
            if (retorno < 0)
            {
                retorno = CantidadRegHistDiarios + retorno;
            }

            return retorno;
        }

        /// <summary>
        /// Same wrap as traducirDiario, counted in hours: whole days times 24 plus the Hours
        /// component, with minutes dropped. A gap of 1 day 3 hours 40 minutes counts as 27 hours.
        /// With pointer 5 that gives 4 − 27 = −23, wrapped to CantidadRegHistHorarios − 23. A
        /// target later than the newest record gives a negative gap and moves the slot forward.
        /// </summary>
        public override int traducirHorario(DateTime fecha)
        {
            int posicionPunteroHistoricoHorario = this.PunteroHistoricoHorario - 1;
            DateTime fechaUltimoRegistro = this.FechaRegistroUltimoPunteroHorarioGrabado;
            TimeSpan diferencia = fechaUltimoRegistro.Subtract(fecha);
            int horasDiferencia = (diferencia.Days * 24) + diferencia.Hours;
            int posicion = posicionPunteroHistoricoHorario - horasDiferencia;

            posicion %= UCV_217.CantidadRegHistHorarios;
            if (posicion < 0)
            {
                posicion = UCV_217.CantidadRegHistHorarios + posicion;
            }

            return posicion;
        }

        public virtual int traducirMensual(DateTime fecha)
        {
            return 0;
        }

        public virtual int traducirMinuto(DateTime fecha)
        {
            return 0;
        }

        protected override void agregarActuales()
        {
            base.agregarActuales();
        }

        protected override void agregarActualesAcumuladosAyer()
        {
            base.agregarActualesAcumuladosAyer();
        }

        protected override void agregarActualesAcumuladosDiarios()
        {
            base.agregarActualesAcumuladosDiarios();
        }

        protected override void agregarActualesAcumuladosHorarios()
        {
            base.agregarActualesAcumuladosHorarios();
        }

        protected override void agregarActualesAcumuladosTotalizados()
        {
            base.agregarActualesAcumuladosTotalizados();
        }

        protected override void agregarActualesInstantaneos()
        {
            base.agregarActualesInstantaneos();
        }

        protected override void agregarActualesInstantVars()
        {
            base.agregarActualesInstantVars();
        }

        protected override void agregarAlarmasEventos()
        {
            base.agregarAlarmasEventos();
        }

        /// <summary>
        /// Registers the calculation and system variables by backslash-separated facility, group
        /// and name. variable(...) and variableSimple(...) use the same triple to find them later.
        /// Enumerated settings hold the byte codes the device uses; function 0x02 writes them and
        /// manejador0x03 reads them back.
        /// </summary>
        protected override void agregarCalculoSistema()
        {
            VariableSimple met = this.agregarVarSimple("Cálculo y Sistema\\Calculo Fpv\\Método de Cálculo Fpv", true);
            met.agregarValorPosible((byte)0, "NX19");
            met.agregarValorPosible((byte)255, "AGA8 DETALLADO");
            // The unit codes do not overlap: pressure uses 0–3, temperature 64 and volume 16.
            // manejador0x03 hands one unit-system byte to all three unit setters.
            VariableSimple unidadesPres = this.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Presión", true);
            unidadesPres.agregarValorPosible((byte)0, "bar");
            unidadesPres.agregarValorPosible((byte)1, "psi");
            unidadesPres.agregarValorPosible((byte)2, "kg/cm²");
            unidadesPres.agregarValorPosible((byte)3, "kPa");

            VariableSimple unidadesTemp = this.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Temperatura", true);
            unidadesTemp.agregarValorPosible((byte)0, "ºC");
            unidadesTemp.agregarValorPosible((byte)64, "ºF");

            VariableSimple unidadesVol = this.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Volumen", true);
            unidadesVol.agregarValorPosible((byte)0, "m³");
            unidadesVol.agregarValorPosible((byte)16, "pie³");
            // The internal unit-system byte starts at 0, which under the lists above means bar, ºC
            // and m³. manejador0x03 replaces it with the device's byte.
            VariableSimple unidades = (VariableSimple)this.agregarVariableInterna("Cálculo y Sistema\\Interna\\SistemaUnidades");
            unidades.Dato = (byte)0;
            this.agregarVarSimple("Cálculo y Sistema\\Condiciones Base\\Presión Atmosférica", true, "bar", null, 0.5, 2.0).Presicion = 6;
            this.agregarVarSimple("Cálculo y Sistema\\Condiciones Base\\Presión Base", true, "bar", null, 0.5, 2.0).Presicion = 6;
            this.agregarVarSimple("Cálculo y Sistema\\Condiciones Base\\Temperatura Base", true, "ºC", null, -10, 100).Presicion = 2;
            this.agregarVarSimple("Cálculo y Sistema\\Hora de Contrato\\Hora de Contrato", true, "horas");
            this.agregarVarSimple("Cálculo y Sistema\\Medidor\\Factor Medidor", true, "p/m³", null, 0, 0, new object[] { 0 }).Presicion = 3;
            this.agregarVarSimple("Cálculo y Sistema\\Medidor\\Preset de pulsos", true, "m³", null).Presicion = 1;
            // The codes 0 and 255 are also what manejador0x29 turns into Baja and Alta frecuencia
            // in pulse-input change events.
            VariableSimple entPulsos = this.agregarVarSimple("Cálculo y Sistema\\Medidor\\Entrada de pulsos", true);
            entPulsos.agregarValorPosible((byte)0, "Baja frecuencia");
            entPulsos.agregarValorPosible((byte)255, "Alta frecuencia");
            this.agregarVarSimple("Cálculo y Sistema\\ID\\Identificación");
            this.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Administrador", true);
            this.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Operador", true, "", string.Empty);
            this.agregarVarSimple("Cálculo y Sistema\\Equipo\\Nro. de Serie");
            this.agregarVarSimple("Cálculo y Sistema\\Equipo\\Versión de Firmware");
            this.agregarVarSimple("Cálculo y Sistema\\Equipo\\Tipo de Sensor");
        }

        /// <summary>
        /// Creates three calibration objects under the Calibración facility, each in its own group.
        /// Temperature and pressure use Calibracion; the auxiliary pressure curve uses CalibPresAux
        /// with the base pressure unit. CalibracionPresionAux and manejador0x1B find the auxiliary
        /// curve by that group and the name Curva calibración.
        /// </summary>
        protected override void agregarCalibracion()
        {
            // CALIB TEMP
            Facilidad fac = this.obtenerFacilidad("Calibración");
            Grupo gCalibTemp = this.obtenerGrupo("Calibración Temperatura", fac);
            new Calibracion("Calibración Temperatura", gCalibTemp) { Editable = true };

            // CALIB PRESION
            Grupo gCalibPres = this.obtenerGrupo("Calibración Presión", fac);
            new Calibracion("Calibración Presión", gCalibPres) { Editable = true };

            // CALIB PRESION AUXILIAR
            Grupo gCalibPA = this.obtenerGrupo("Calib. Presión Auxiliar", fac);
            new CalibPresAux("Curva calibración", gCalibPA, this.unidadPresionBase) { Editable = true };
        }

        /// <summary>
        /// Binds the slave-port group to read function 0x0D, decoded by manejador0x0D, and to write
        /// function 0x0C, built in agregarFuncionDePuertos.
        /// </summary>
        protected override void agregarTelemetria()
        {
            Grupo gp = this.grupo("Telemetría", "Puerto Esclavo");
            gp.FuncionLectura = 0x0D;
            gp.FuncionEscritura = 0x0C;
        }

        protected override void agregarConfiguraAlarmas()
        {
            base.agregarConfiguraAlarmas();
        }

        protected override void agregarCromatografia()
        {
            base.agregarCromatografia();
        }

        protected override void agregarDisplay()
        {
            base.agregarDisplay();
        }

        protected override void agregarFechaHora()
        {
            base.agregarFechaHora();
        }

        protected override void agregarFunciones()
        {
            base.agregarFunciones();
        }

        protected override void agregarFuncionesDeRegistrosHistoricos()
        {
            base.agregarFuncionesDeRegistrosHistoricos();
        }

        /// <summary>
        /// Function 0x1A is built on the auxiliary calibration curve, for writing it. Function 0x1B
        /// has no variables, and its reply is decoded by manejador0x1B.
        /// asignarDescargaEnviarAGrupoPresionAuxiliar binds the group to this pair.
        /// </summary>
        protected override void agregarFuncionesDePresionAuxiliar()
        {
            Funcion f1A = this.crearFuncion(0x1A, 3, new Variable[] { this.variable("Calibración", "Calib. Presión Auxiliar", "Curva calibración") });
            this.agregarFuncion(f1A);
            this.agregarManejadorFuncion(0x1A, this.manejador0x1A);

            // LEER ENTRADA
            Funcion f1B = this.crearFuncion(0x1B, 0x20);
            this.agregarFuncion(f1B);
            this.agregarManejadorFuncion(0x1B, this.manejador0x1B);
        }

        protected override void agregarFuncionEscribirConfiguracion()
        {
            Variable[] vars =
            {
                this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Base"),
                this.variable("Cálculo y Sistema", "Condiciones Base", "Temperatura Base"),
                this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"),
                this.variable("Cálculo y Sistema", "Medidor", "Factor Medidor"),
                this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos"),
                this.variable("Cálculo y Sistema", "ID", "Identificación"),
                this.variable("Cálculo y Sistema", "Contraseña", "Administrador"),
                this.variable("Cálculo y Sistema", "Contraseña", "Operador"),
                this.variable("Cálculo y Sistema", "Equipo", "Nro. de Serie"),
                this.variable("Cálculo y Sistema", "Equipo", "Versión de Firmware"),
                this.variable("Cálculo y Sistema", "Equipo", "Tipo de Sensor"),
                this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica"),
                this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos"),
                this.variable("Cálculo y Sistema", "Calculo Fpv", "Método de Cálculo Fpv"),
                this.variable("Cálculo y Sistema", "Interna", "SistemaUnidades")
                };
            // Function 0x02 is built from these fifteen variables. The read side, manejador0x03,
            // decodes from its own fixed offsets in a different order, so adding a field means
            // changing both places.
            Funcion f2 = this.crearFuncion(0x02, 3, vars);
            this.agregarFuncion(f2);
            this.agregarManejadorFuncion(0x02, this.manejador0x02);
        }

        protected override void agregarFuncionEscribirCromatografia()
        {
            base.agregarFuncionEscribirCromatografia();
        }

        protected override void agregarFuncionEscribirTotalizados()
        {
            base.agregarFuncionEscribirTotalizados();
        }

        protected override void agregarFuncionEscrituraVariablesDisplay()
        {
            base.agregarFuncionEscrituraVariablesDisplay();
        }

        protected override void agregarFuncionLeerActualesInstantaneos()
        {
            base.agregarFuncionLeerActualesInstantaneos();
        }

        protected override void agregarFuncionLeerConfiguraAlarmas()
        {
            base.agregarFuncionLeerConfiguraAlarmas();
        }

        protected override void agregarFuncionLeerConfiguracion()
        {
            base.agregarFuncionLeerConfiguracion();
        }

        protected override void agregarFuncionLeerCromatografia()
        {
            base.agregarFuncionLeerCromatografia();
        }

        protected override void agregarFuncionLeerPunterosHistoricos()
        {
            // Function 0x09 has no variables. Its reply carries the two history pointers and is
            // decoded by manejador0x09. agregarLeerGrupoPunterosHistoricos binds the Internas
            // group to this function.
            Funcion f = this.crearFuncion(0x09, 6);
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x09, this.manejador0x09);
        }

        protected override void agregarFuncionLeerVariablesDisplay()
        {
            base.agregarFuncionLeerVariablesDisplay();
        }

        /// <summary>
        /// Adds a monthly history of 120 rows and a minute history of CantidadRegHistHorarios rows,
        /// each with sixteen columns, a unit per column and three internal position variables
        /// (desde, hasta, ultimo). The base class adds its own histories in between. The row counts
        /// match the wraps applied by regHistoricoMensualUltimo and regHistoricoMinutosUltimo.
        /// </summary>
        protected override void agregarHistoricos()
        {
            string[] nombres = new string[]
            {
                    "Registro",
                    "Fecha y Hora",
                    "Minutos de Flujo",
                    "Pulsos/mes",
                    "Presión Promedio",
                    "Temperatura Promedio",
                    "Volúmen Corregido",
                    "Volúmen Sin Corregir",
                    "Volúmen Totalizado Corregido",
                    "Volúmen Totalizado Sin Corregir",
                    "Fact. corrección total",
                    "Fact. corrección presión",
                    "Fact. corrección temp.",
                    "Factor Fpv2",
                    "Tensión Bateria",
                    "Presión auxiliar"
                };

            // One unit for each column name, in the same order: pressures in bar, temperature in
            // Celsius, the four volumes in m³, and the rest without unit.
            Unidad[] unidades = new Unidad[]
            {
                    new NoUnidad(),
                    new NoUnidad(),
                    new NoUnidad(),
                    new NoUnidad(),
                    new Bar(),
                    new Celcius(),
                    new Metro3(),
                    new Metro3(),
                    new Metro3(),
                    new Metro3(),
                    new NoUnidad(),
                    new NoUnidad(),
                    new NoUnidad(),
                    new NoUnidad(),
                    new NoUnidad(),
                    new Bar()
                };

            this.agregarVariableHistorico("Históricos\\Mensuales\\Mensuales", 120, nombres);
            this.HistoricoMensual.AsignarUnidadBase(unidades);
            this.agregarVariableInterna("Históricos\\Internas\\Mensuales_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Mensuales_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Mensuales_registro_ultimo");
            // The base histories are registered after the monthly internals and before the minute
            // list.
            base.agregarHistoricos();
            // The fourth column name is changed before the minute list is registered with the same
            // two arrays.
            nombres[3] = "Pulsos/min";
            this.agregarVariableHistorico("Históricos\\Minutos\\Minutos", UCV_217.CantidadRegHistHorarios, nombres);
            this.HistoricoMinuto.AsignarUnidadBase(unidades);
            this.agregarVariableInterna("Históricos\\Internas\\Minutos_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Minutos_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Minutos_registro_ultimo");
        }

        protected override void agregarPunterosHistoricos()
        {
            // These two variables receive the pointers that manejador0x09 decodes, and the
            // PunteroHistoricoDiario and PunteroHistoricoHorario properties read them.
            this.agregarVarSimple("Históricos\\Internas\\Puntero Diario");
            this.agregarVarSimple("Históricos\\Internas\\Puntero Horario");
        }

        protected override void agregarLeerGrupoPunterosHistoricos()
        {
            Grupo g = this.grupo("Históricos", "Internas");
            g.FuncionLectura = 0x09;
        }

        /// <summary>
        /// Each port setting stores a byte code, not the text shown; for example, Velocidad 3
        /// stands for 2400 bps and Paridad 2 for even. manejador0x0D fills these from the device,
        /// and function 0x0C is built from eight of them.
        /// </summary>
        protected override void agregarPuertos()
        {
            this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Dirección Modbus", true);

            VariableSimple velocidad = this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Velocidad", true, "bps");
            velocidad.agregarValorPosible((byte)0, "300");
            velocidad.agregarValorPosible((byte)1, "600");
            velocidad.agregarValorPosible((byte)2, "1200");
            velocidad.agregarValorPosible((byte)3, "2400");
            velocidad.agregarValorPosible((byte)4, "4800");
            velocidad.agregarValorPosible((byte)5, "9600");

            VariableSimple paridad = this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Paridad", true);
            paridad.agregarValorPosible((byte)0, "Ninguna");
            paridad.agregarValorPosible((byte)1, "Impar");
            paridad.agregarValorPosible((byte)2, "Par");

            VariableSimple bitDatos = this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Bits de datos", true);
            bitDatos.agregarValorPosible((byte)0, "7");
            bitDatos.agregarValorPosible((byte)1, "8");

            VariableSimple bitStop = this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Bit de stop", true);
            bitStop.agregarValorPosible((byte)0, "1");
            bitStop.agregarValorPosible((byte)1, "2");

            VariableSimple modbus = this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Modbus", true);
            modbus.agregarValorPosible((byte)0, "ASCII");
            modbus.agregarValorPosible((byte)1, "RTU");

            VariableSimple tipo = this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Tipo", true);
            tipo.agregarValorPosible((byte)0, "ENRON");
            tipo.agregarValorPosible((byte)1, "MODICON");

            VariableSimple activo = this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Activo", true);
            activo.agregarValorPosible((byte)0, "No");
            activo.agregarValorPosible((byte)0xff, "Si");

            // 0->rs232 "tipo de puerto"
            VariableSimple vs = this.agregarVarSimple("Telemetría\\Puerto Esclavo\\Tipo de Puerto", true, valor: (byte)0x00, descripcion: "Tipo de Puerto");
            vs.agregarValorPosible((byte)0, "RS232");
            vs.agregarValorPosible((byte)1, "RS485");
        }

        protected override void agregarFuncionDePuertos()
        {
            Variable[] vars =
            {
                this.variable("Telemetría", "Puerto Esclavo", "Dirección Modbus"),
                this.variable("Telemetría", "Puerto Esclavo", "Velocidad"),
                this.variable("Telemetría", "Puerto Esclavo", "Paridad"),
                this.variable("Telemetría", "Puerto Esclavo", "Bits de datos"),
                this.variable("Telemetría", "Puerto Esclavo", "Bit de stop"),
                this.variable("Telemetría", "Puerto Esclavo", "Modbus"),
                this.variable("Telemetría", "Puerto Esclavo", "Tipo"),
                this.variable("Telemetría", "Puerto Esclavo", "Activo")
            };
            // Listed in the same order in which manejador0x0D reads the port bytes, one byte per
            // setting.
            Funcion f = this.crearFuncion(0x0C, 3, vars);
            this.agregarFuncion(f);
            this.agregarManejadorFuncion(0x0C, this.manejador0x0C);
        }

        /// <summary>
        /// For both the corrected and the uncorrected output, the duration variable is bounded to
        /// 10–30000 ms through DatoMinimo, DatoMaximo and DatoLimitado.
        /// </summary>
        protected override void agregarSalidasDigitales()
        {
            this.agregarVarSimple("Salidas Digitales\\Corregido\\Volumen", true, "m³").Presicion = 2;
            VariableSimple sdDurVolCorM3 = this.agregarVarSimple("Salidas Digitales\\Corregido\\Duración", true, "ms");
            sdDurVolCorM3.DatoMinimo = 10;
            sdDurVolCorM3.DatoMaximo = 30000;
            sdDurVolCorM3.DatoLimitado = true;
            this.agregarVarSimple("Salidas Digitales\\No corregido\\Volumen", true, "m³").Presicion = 2;
            VariableSimple sdDurVolNoCorM3 = this.agregarVarSimple("Salidas Digitales\\No corregido\\Duración", true, "ms");
            sdDurVolNoCorM3.DatoMinimo = 10;
            sdDurVolNoCorM3.DatoMaximo = 30000;
            sdDurVolNoCorM3.DatoLimitado = true;
        }

        /// <summary>
        /// Variable chooses by byte code what drives the 4–20 mA output, and starts at 0
        /// (Deshabilitada).
        /// </summary>
        protected override void agregarSalidasAnalogicas()
        {
            this.agregarVarSimple("Salida Analógica\\Salida 4-20mA\\Cero", true, "m³").Presicion = 2;
            this.agregarVarSimple("Salida Analógica\\Salida 4-20mA\\Spam", true, "m³").Presicion = 2;
            VariableSimple var = this.agregarVarSimple("Salida Analógica\\Salida 4-20mA\\Variable", true, valor: (byte)0);
            var.agregarValorPosible((byte)0, "Deshabilitada");
            var.agregarValorPosible((byte)1, "Caudal Corregido");
            var.agregarValorPosible((byte)2, "Caudal Sin Corregir");
        }

        protected override void agregarVariables()
        {
            base.agregarVariables();
        }

        protected override void agregarPresionAux()
        {
            this.agregarVarSimple("Calibración\\Calib. Presión Auxiliar\\Curva calibración", true, "bar");
        }

        protected override void asignarDescargaEnviarAGrupos()
        {
            base.asignarDescargaEnviarAGrupos();
        }

        /// <summary>
        /// The auxiliary calibration group is read with 0x1B and written with 0x1A, the two
        /// functions registered in agregarFuncionesDePresionAuxiliar.
        /// </summary>
        protected override void asignarDescargaEnviarAGrupoPresionAuxiliar()
        {
            Grupo gCALIBPAUX = this.grupo("Calibración", "Calib. Presión Auxiliar");
            gCALIBPAUX.FuncionLectura = 0x1B;
            gCALIBPAUX.FuncionEscritura = 0x1A;
        }

        /// <summary>
        /// The Equipo group is read with function 0x03. manejador0x03 decodes that reply, filling
        /// firmware, serial number and sensor type together with the other configuration fields.
        /// </summary>
        protected override void agregarGruposDescripcionProducto()
        {
            Grupo g = this.grupo("Cálculo y Sistema", "Equipo");
            g.FuncionLectura = 0x03;
        }

        protected override void asignarDescargaEnvioGrupoCondicionBase()
        {
            base.asignarDescargaEnvioGrupoCondicionBase();
        }

        protected override void bloquearEdicionVariablesCroma()
        {
            base.bloquearEdicionVariablesCroma();
        }

        protected override void confeccionarAlarmas(Reporte r)
        {
            base.confeccionarAlarmas(r);
        }

        protected override void confeccionarCalbPress(Reporte r)
        {
            base.confeccionarCalbPress(r);
        }

        /// <summary>
        /// Fills the report fields actual_pa_1 to actual_pa_5 from points 0 to 4 of the auxiliary
        /// curve, which manejador0x1B loads as Presión 1 to 5. Values get two decimals,
        /// right-aligned in 5 characters, so 1.5 becomes " 1.50". ADC counts are whole numbers in 5
        /// characters, so 812 becomes "  812". The unit text for each point comes from the curve.
        /// </summary>
        protected override void confeccionarCalbPressAux(Reporte r)
        {
            CalibPresAux calibPresAux = this.CalibracionPresionAux;

            r.cambiarValorVariable("actual_pa_1", string.Format("{0,5:0.00}", calibPresAux.valor(0)));
            r.cambiarValorVariable("actual_pa_1_u", calibPresAux.unidad(0));
            r.cambiarValorVariable("actual_pa_1_adc", string.Format("{0,5:0}", calibPresAux.adc(0)));

            r.cambiarValorVariable("actual_pa_2", string.Format("{0,5:0.00}", calibPresAux.valor(1)));
            r.cambiarValorVariable("actual_pa_2_u", calibPresAux.unidad(1));
            r.cambiarValorVariable("actual_pa_2_adc", string.Format("{0,5:0}", calibPresAux.adc(1)));

            r.cambiarValorVariable("actual_pa_3", string.Format("{0,5:0.00}", calibPresAux.valor(2)));
            r.cambiarValorVariable("actual_pa_3_u", calibPresAux.unidad(2));
            r.cambiarValorVariable("actual_pa_3_adc", string.Format("{0,5:0}", calibPresAux.adc(2)));

            r.cambiarValorVariable("actual_pa_4", string.Format("{0,5:0.00}", calibPresAux.valor(3)));
            r.cambiarValorVariable("actual_pa_4_u", calibPresAux.unidad(3));
            r.cambiarValorVariable("actual_pa_4_adc", string.Format("{0,5:0}", calibPresAux.adc(3)));

            r.cambiarValorVariable("actual_pa_5", string.Format("{0,5:0.00}", calibPresAux.valor(4)));
            r.cambiarValorVariable("actual_pa_5_u", calibPresAux.unidad(4));
            r.cambiarValorVariable("actual_pa_5_adc", string.Format("{0,5:0}", calibPresAux.adc(4)));
        }

        protected override void confeccionarCalbTemp(Reporte r)
        {
            base.confeccionarCalbTemp(r);
        }

        protected override void confeccionarCromatografia(Reporte r)
        {
            base.confeccionarCromatografia(r);
        }

        protected override void confeccionarDiarios(Reporte r)
        {
            base.confeccionarDiarios(r);
        }

        protected override void confeccionarEncabezado(Reporte r)
        {
            base.confeccionarEncabezado(r);
        }

        protected override void confeccionarHistoricosDiarios(Reporte r)
        {
            base.confeccionarHistoricosDiarios(r);
        }

        protected override void confeccionarHistoricosHorarios(Reporte r)
        {
            base.confeccionarHistoricosHorarios(r);
        }

        protected override void confeccionarHorarios(Reporte r)
        {
            base.confeccionarHorarios(r);
        }

        protected override void confeccionarListaAlarmas(Reporte r)
        {
            base.confeccionarListaAlarmas(r);
        }

        protected override void confeccionarListaEventos(Reporte r)
        {
            base.confeccionarListaEventos(r);
        }

        protected override void confeccionarPrimeraSeccion(Reporte r)
        {
            base.confeccionarPrimeraSeccion(r);
        }

        protected override void confeccionarRegistroActual(Reporte r)
        {
            base.confeccionarRegistroActual(r);
        }

        protected override void confeccionarSalidasDigitales(Reporte r)
        {
            base.confeccionarSalidasDigitales(r);
        }

        protected override void confeccionarTotalizados(Reporte r)
        {
            base.confeccionarTotalizados(r);
        }

        protected override void confeccionarVariableDisplay(Reporte r)
        {
            base.confeccionarVariableDisplay(r);
        }

        protected override void DescargaCancelada()
        {
            base.DescargaCancelada();
        }

        protected override string estadoVariableAlarma(byte p)
        {
            return base.estadoVariableAlarma(p);
        }

        protected override bool FinalFuncion(byte[] response)
        {
            return base.FinalFuncion(response);
        }

        protected override void FinDescarga()
        {
            base.FinDescarga();
        }

        protected override void InicioDescarga()
        {
            base.InicioDescarga();
        }

        protected override void InvokeOnPrimerLogin()
        {
            base.InvokeOnPrimerLogin();
        }

        protected override bool manejador0x02(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x02(f, respuesta, c);
        }

        /// <summary>
        /// Decodes the configuration reply at fixed offsets, in host byte order through
        /// BitConverter. Floats sit at 1, 5, 9, 13 and 17, the 8-byte administrator password at 21,
        /// the ID at 29, and the firmware and atmospheric-pressure floats at 53 and 57. Single
        /// bytes for pulse input, Fpv method and unit system follow at 61–63, the operator password
        /// at 64, the sensor-type byte at 72 and the serial number as Int16 at 73. The reply
        /// therefore needs at least 75 bytes.
        /// </summary>
        protected override bool manejador0x03(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 0;

            VariableSimple vs = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Base");
            // Whether Presión Base had no value before this reply marks the first read. It is
            // checked before Dato is overwritten, and it drives the second pass at the end.
            bool primeraLectura = vs.Dato == null;
            // Skips byte 0; the first float starts at offset 1.
            offset++;
            vs.Dato = BitConverter.ToSingle(respuesta, offset);
            vs.sincronizar();
            offset += 4;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Temperatura Base");
            vs.Dato = BitConverter.ToSingle(respuesta, offset);
            vs.sincronizar();
            offset += 4;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato");
            vs.Dato = BitConverter.ToSingle(respuesta, offset);
            vs.sincronizar();
            offset += 4;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Factor Medidor");
            vs.Dato = BitConverter.ToSingle(respuesta, offset);
            vs.sincronizar();
            offset += 4;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos");
            vs.Dato = BitConverter.ToSingle(respuesta, offset);
            vs.sincronizar();
            offset += 4;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Administrador");
            // The password keeps the 8 ASCII bytes as read. Unlike the ID, any NUL padding is left
            // in the string.
            vs.Dato = Encoding.ASCII.GetString(respuesta, offset, 8);
            vs.sincronizar();
            offset += 8;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "ID", "Identificación");
            // Takes 23 bytes and appends a space, then turns every NUL into a space, so the ID has
            // 24 characters. "AB" followed by 21 NULs becomes "AB" plus 22 spaces. The offset then
            // moves a full 24 bytes, stepping over the byte that was not read.
            vs.Dato = Encoding.ASCII.GetString(respuesta, offset, 23) + " ";
            vs.Dato = vs.Dato.ToString().Replace('\0', ' ');
            vs.sincronizar();
            offset += 24;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Equipo", "Versión de Firmware");
            vs.Dato = BitConverter.ToSingle(respuesta, offset);
            vs.sincronizar();
            offset += 4;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica");
            vs.Dato = BitConverter.ToSingle(respuesta, offset);
            vs.sincronizar();
            offset += 4;

            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos");
            vs.Dato = (byte)(respuesta[offset]);
            vs.sincronizar();
            offset++;

            // The Fpv method byte is set through the MetodoCalculoFpv property and synchronized
            // through varMetodoDeCalculoFpv, not looked up by name.
            this.MetodoCalculoFpv = respuesta[offset];
            this.varMetodoDeCalculoFpv.sincronizar();
            offset++;

            // One unit-system byte feeds the pressure, temperature and volume unit setters in
            // turn. Each setter's variable is synchronized right after it is set.
            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Interna", "SistemaUnidades");
            vs.Dato = respuesta[offset];
            this.UnidadesDePresion = (byte)vs.Dato;
            this.varUnidadDePresion.sincronizar();
            this.UnidadesDeTemperatura = (byte)vs.Dato;
            this.varUnidadDeTemperatura.sincronizar();
            this.UnidadesDeVolumen = (byte)vs.Dato;
            this.varUnidadDeVolumen.sincronizar();
            offset++;
            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Operador");
            vs.Dato = Encoding.ASCII.GetString(respuesta, offset, 8);
            vs.sincronizar();
            offset += 8;
            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Equipo", "Tipo de Sensor");
            // Byte 0 maps to TipoSensorPresion.Relativo and any other value to Absoluto. The
            // variable stores the enum name as a string.
            vs.Dato = respuesta[offset].Equals((byte)0x0) ? src.core.enums.TipoSensorPresion.Relativo.ToString() : src.core.enums.TipoSensorPresion.Absoluto.ToString();
            vs.sincronizar();
            offset += 1;
            vs = (VariableSimple)this.variable("Cálculo y Sistema", "Equipo", "Nro. de Serie");
            vs.Dato = BitConverter.ToInt16(respuesta, offset);
            vs.sincronizar();
            // configUnidades runs after every field is stored, so it sees the unit system just
            // read.
            this.configUnidades();
            // On the first read the whole reply is parsed a second time, now with the units
            // configured. In that pass Presión Base already holds a float, so primeraLectura is
            // false and the recursion stops after one level.
            if (primeraLectura)
                return this.manejador0x03(f, respuesta, c);

            // Reached only on a non-first pass, so the chroma lock is applied once for each reply.
            this.bloquearEdicionVariablesCroma();
            return true;
        }

        protected override bool manejador0x04(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x04(f, respuesta, c);
        }

        protected override bool manejador0x05(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x05(f, respuesta, c);
        }

        protected override bool manejador0x06(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x06(f, respuesta, c);
        }

        protected override bool manejador0x07(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x07(f, respuesta, c);
        }

        protected override bool manejador0x08(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x08(f, respuesta, c);
        }

        /// <summary>
        /// Reads the daily pointer as Int16 at offset 1 and the hourly pointer at offset 3, so the
        /// reply needs at least 5 bytes. Both are stored as boxed shorts so the pointer properties
        /// can unbox them.
        /// </summary>
        protected override bool manejador0x09(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple vs = (VariableSimple)this.variable("Históricos", "Internas", "Puntero Diario");
            vs.Dato = BitConverter.ToInt16(respuesta, offset);
            vs.sincronizar();
            offset += sizeof(short);

            VariableSimple vsh = (VariableSimple)this.variable("Históricos", "Internas", "Puntero Horario");
            vsh.Dato = BitConverter.ToInt16(respuesta, offset);
            vsh.sincronizar();
            offset += sizeof(short);

            // Chains two requests that depend on the pointers just stored: the hourly last record
            // (0x0B) first, then the daily one (0x0A).
            this.leerRegHistHorarioUltimoGrabado();
            this.leerRegHistDiarioUltimoGrabado();
            return true;
        }

        /// <summary>
        /// Stores the slot of the newest daily record in Diarios_registro_ultimo and requests it
        /// with function 0x0A, using the current frame validation. Puntero Diario must hold a
        /// value, which manejador0x09 sets just before calling this; unboxing a null Dato would
        /// throw.
        /// </summary>
        public override void leerRegHistDiarioUltimoGrabado()
        {
            VariableSimple vsh = this.variableSimple("Históricos", "Internas", "Diarios_registro_ultimo");
            int point = (short)this.variableSimple("Históricos", "Internas", "Puntero Diario").Dato;
            // For a pointer of 0 or more the stored slot is the pointer minus 1 (10 gives 9, 0
            // gives −1). A negative pointer is first raised by one, so it ends up stored unchanged
            // (−5 becomes −4, then −5).
            if (point < 0)
            {
                point += 1;
            }

            vsh.Dato = (short)(point - 1);
            this.ejecutarFuncion(0x0A, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Hourly counterpart: stores the slot in Horarios_registro_ultimo with the same pointer
        /// rule and requests it with function 0x0B.
        /// </summary>
        public override void leerRegHistHorarioUltimoGrabado()
        {
            VariableSimple vsh = this.variableSimple("Históricos", "Internas", "Horarios_registro_ultimo");
            int point = (short)this.variableSimple("Históricos", "Internas", "Puntero Horario").Dato;
            if (point < 0)
            {
                point += 1;
            }

            vsh.Dato = (short)(point - 1);
            this.ejecutarFuncion(0x0B, this.TipoValidacionTrama);
        }

        protected override bool manejador0x0A(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0A(f, respuesta, c);
        }

        /// <summary>
        /// Checks whether the last row of the daily history is the record the device pointer marks
        /// as newest. It parses the row's first column as a short and compares it with
        /// PunteroHistoricoDiario − 1. An empty list, a null or non-numeric cell, or any other
        /// exception gives false.
        /// </summary>
        protected override bool esRegistroDiarioUltimoGrabado()
        {
            try
            {
                int puntero = this.PunteroHistoricoDiario - 1;
                if (short.Parse(this.HistoricoDiarios.Items[this.HistoricoDiarios.Items.Count - 1].GetValue(0).ToString()) == puntero)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        protected override bool manejador0x0B(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0B(f, respuesta, c);
        }

        protected override bool manejador0x0C(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0C(f, respuesta, c);
        }

        /// <summary>
        /// Copies eight single bytes, from offsets 1 to 8, into the slave-port variables, in the
        /// same order as the variables function 0x0C is built from. Each value is the raw code
        /// listed in agregarPuertos; for example, 5 stands for 9600 bps.
        /// </summary>
        protected override bool manejador0x0D(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple dato = (VariableSimple)this.variable("Telemetría", "Puerto Esclavo", "Dirección Modbus");
            dato.Dato = respuesta[offset];
            dato.sincronizar();

            offset += 1;
            dato = (VariableSimple)this.variable("Telemetría", "Puerto Esclavo", "Velocidad");
            dato.Dato = respuesta[offset];
            dato.sincronizar();

            offset += 1;
            dato = (VariableSimple)this.variable("Telemetría", "Puerto Esclavo", "Paridad");
            dato.Dato = respuesta[offset];
            dato.sincronizar();

            offset += 1;
            dato = (VariableSimple)this.variable("Telemetría", "Puerto Esclavo", "Bits de datos");
            dato.Dato = respuesta[offset];
            dato.sincronizar();

            offset += 1;
            dato = (VariableSimple)this.variable("Telemetría", "Puerto Esclavo", "Bit de stop");
            dato.Dato = respuesta[offset];
            dato.sincronizar();

            offset += 1;
            dato = (VariableSimple)this.variable("Telemetría", "Puerto Esclavo", "Modbus");
            dato.Dato = respuesta[offset];
            dato.sincronizar();

            offset += 1;
            dato = (VariableSimple)this.variable("Telemetría", "Puerto Esclavo", "Tipo");
            dato.Dato = respuesta[offset];
            dato.sincronizar();

            offset += 1;
            dato = (VariableSimple)this.variable("Telemetría", "Puerto Esclavo", "Activo");
            dato.Dato = respuesta[offset];
            dato.sincronizar();

            offset += 1;
            return true;
        }

        protected override bool manejador0x0E(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0E(f, respuesta, c);
        }

        protected override bool manejador0x0F(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0F(f, respuesta, c);
        }

        protected override bool manejador0x10(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x10(f, respuesta, c);
        }

        protected override bool manejador0x11(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x11(f, respuesta, c);
        }

        protected override bool manejador0x12(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x12(f, respuesta, c);
        }

        protected override bool manejador0x13(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x13(f, respuesta, c);
        }

        protected override bool manejador0x14(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x14(f, respuesta, c);
        }

        protected override bool manejador0x15(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x15(f, respuesta, c);
        }

        protected override bool manejador0x16(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x16(f, respuesta, c);
        }

        protected override bool manejador0x17(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x17(f, respuesta, c);
        }

        protected override bool manejador0x18(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x18(f, respuesta, c);
        }

        protected override bool manejador0x19(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x19(f, respuesta, c);
        }

        /// <summary>
        /// Rebuilds the auxiliary-pressure curve from five points laid out in four blocks: five
        /// value floats from offset 1, five 16-bit ADC counts from 21, five control floats from 31
        /// and five control counts from 51. The reply therefore needs 61 bytes. For point i the
        /// offsets are 1+4i, 21+2i, 31+4i and 51+2i; for i = 2 that is 9, 25, 39 and 55.
        /// </summary>
        protected override bool manejador0x1B(byte f, byte[] respuesta, Correctora c)
        {
            int cantidadEntradas = 5;
            int inicio = 1;
            int offset = inicio;

            CalibracionHistorica cal = (CalibracionHistorica)this.variable("Calibración", "Calib. Presión Auxiliar", "Curva calibración");
            // Called before the five points are added, so a second read starts from the cleared
            // curve and not from the previous points.
            cal.BorrarTodasEntradas();

            for (int i = 0; i < cantidadEntradas; i++)
            {
                int inicioDeDatoFloat = offset;

                string nombreVarSimple = "Presión " + (i + 1).ToString();
                float valor = BitConverter.ToSingle(respuesta, offset);
                // The two jumps move from this point's float to its ADC count: they skip the
                // remaining (5 − i) floats of the first block, then i counts in the second block.
                // The same pattern reaches the control float and the control count.
                offset += (5 - i) * sizeof(float); // Por las floats
                offset += i * sizeof(ushort); // Por los ADC de 16 bits
                UInt16 adc = BitConverter.ToUInt16(respuesta, offset);
                offset += (5 - i) * sizeof(ushort); // Por los ADC de 16 bits
                offset += i * sizeof(float); // Por las floats

                float valorCtrl = BitConverter.ToSingle(respuesta, offset);
                offset += (5 - i) * sizeof(float);
                offset += i * sizeof(ushort);
                UInt16 adcCtrl = BitConverter.ToUInt16(respuesta, offset);

                // Every read in an iteration is derived from the start of that point's float. The
                // offset is therefore reset to the next value float, not left at the last count
                // read.
                offset = inicioDeDatoFloat + sizeof(float); // Dejo el offset listo para el proximo float
                cal.agregarEntrada(nombreVarSimple, valor, adc, valorCtrl, adcCtrl);
            }

            // The curve is synchronized once, after all five points are in.
            cal.sincronizar();
            return true;
        }

        protected override bool manejador0x1C(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x1C(f, respuesta, c);
        }

        protected override bool manejador0x1E(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x1E(f, respuesta, c);
        }

        protected override bool manejador0x1F(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x1F(f, respuesta, c);
        }

        /// <summary>
        /// Decodes one page of 12 event records of 18 bytes each, starting at offset 1, so the page
        /// takes 217 bytes. Each record holds a date float, a time float, two value floats, a type
        /// byte and an event byte, which fill exactly 18 bytes. Each row goes into the visible
        /// Eventos list and into the auditable list.
        /// </summary>
        protected override bool manejador0x29(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 1;
            int entradasPorPagina = 12;

            VariableLista eventosAuditables = this.variableLista("Eventos y alarmas", "Internas", "auditEventos");

            VariableLista eventos = (VariableLista)this.variable("Eventos y alarmas", "Eventos", "Eventos");
            // The list is tagged with ultimaPaginaLeidaDeEventos and emptied, so it holds only
            // this page. The auditable list is not cleared here and keeps collecting rows across
            // pages.
            eventos.PaginaActual = this.ultimaPaginaLeidaDeEventos;
            eventos.BorrarTodasEntradas();

            for (int i = 0; i < entradasPorPagina; i++)
            {
                int inicioEntrada = offset;
                // Rows are sized from the list's column count. The code writes columns 0 to 4, so
                // the list needs at least five columns.
                object[] entrada = new object[eventos.Columnas.Length];

                // fecha hora
                float fecha = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                // The time float is scaled by 100 before it is checked and converted. If either
                // the date or the time is rejected, column 0 is null instead of a DateTime.
                float tiempo = BitConverter.ToSingle(respuesta, offset) * 100f;
                offset += 4;
                if (!Utilidades.esValidaFecha(fecha) || !Utilidades.esValidaTiempo(tiempo))
                {
                    entrada[0] = null;
                }
                else
                {
                    entrada[0] = Utilidades.convertirFechaHora2DateTime(fecha, tiempo);
                }

                // Columns 2 and 3 take the two value floats as read. For the pulse-input event
                // they can later be replaced by text.
                entrada[2] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                entrada[3] = BitConverter.ToSingle(respuesta, offset);
                offset += 4;
                byte tipoDeDevento = respuesta[offset];
                // Type bytes 1, 2 and 3 name a change, calibration or system event. Any other byte
                // becomes Ninguno and, with no inner switch for it, keeps the Evento inválido
                // description.
                switch (tipoDeDevento)
                {
                    case 1:
                        entrada[1] = "Cambio";
                        break;
                    case 2:
                        entrada[1] = "Calibración";
                        break;
                    case 3:
                        entrada[1] = "Sistema";
                        break;
                    default:
                        entrada[1] = "Ninguno";
                        break;
                }

                offset++;
                byte ev = respuesta[offset];
                // Default description, kept when the event byte has no case under its type, for
                // example type 2 with event 4.
                entrada[4] = "Evento inválido";
                switch (tipoDeDevento)
                {
                    case 1:
                        switch (ev)
                        {
                            case 1:
                                entrada[4] = "Presión Base";
                                break;
                            case 2:
                                entrada[4] = "Temperatura Base";
                                break;
                            case 3:
                                entrada[4] = "Presión Atmosférica";
                                break;
                            case 4:
                                entrada[4] = "Tipo de presión estática";
                                break;
                            case 5:
                                entrada[4] = "Límite inferior de presión ";
                                break;
                            case 6:
                                entrada[4] = "Hora de contrato";
                                break;
                            case 7:
                                entrada[4] = "Diámetro de placa";
                                break;
                            case 8:
                                entrada[4] = "Diámetro de caño";
                                break;
                            case 9:
                                entrada[4] = "Factor de corrección";
                                break;
                            case 10:
                                entrada[4] = "Entrada de pulsos (alta / baja frecuencia)";
                                // For the pulse-input change the two floats are the codes of the
                                // Entrada de pulsos variable: 0 becomes Baja frecuencia and 255
                                // Alta frecuencia. Any other value stays a float.
                                if (entrada[1].Equals("Cambio"))
                                {
                                    if ((float)entrada[2] == 0.0f)
                                    {
                                        entrada[2] = "Baja frecuencia";
                                    }
                                    else if ((float)entrada[2] == 255.0f)
                                    {
                                        entrada[2] = "Alta frecuencia";
                                    }

                                    if ((float)entrada[3] == 0.0f)
                                    {
                                        entrada[3] = "Baja frecuencia";
                                    }
                                    else if ((float)entrada[3] == 255.0f)
                                    {
                                        entrada[3] = "Alta frecuencia";
                                    }
                                }

                                break;
                            case 11:
                                entrada[4] = "Preset de pulsos";
                                break;
                            case 12:
                                entrada[4] = "Fecha y hora";
                                break;
                            case 13:
                                entrada[4] = "Límite inferior de temperatura";
                                break;
                            case 14:
                                entrada[4] = "Límite superior de temperatura";
                                break;
                            case 15:
                                entrada[4] = "Límite inferior de presión estática";
                                break;
                            case 16:
                                entrada[4] = "Límite superior de presión estática";
                                break;
                            case 17:
                                entrada[4] = "Límite inferior de presión diferencial";
                                break;
                            case 18:
                                entrada[4] = "Límite superior de presión diferencial";
                                break;
                            case 19:
                                entrada[4] = "Cromatografía (En línea / Fija)";
                                break;
                            case 20:
                                entrada[4] = "Master MVS (Activo / No activo)";
                                break;
                            case 21:
                                entrada[4] = "Master - Registro Presión";
                                break;
                            case 22:
                                entrada[4] = "Master - Registro Temperatura";
                                break;
                            case 23:
                                entrada[4] = "Master - Registro Presión Diferencial";
                                break;
                            case 24:
                                entrada[4] = "Master - Registro Caudal sin corregir";
                                break;
                            case 25:
                                entrada[4] = "Master - Unidades Presión";
                                break;
                            case 26:
                                entrada[4] = "Master - Unidades Temperatura";
                                break;
                            case 27:
                                entrada[4] = "Master - Unidades Presión Diferencial";
                                break;
                            case 28:
                                entrada[4] = "Master - Unidades Caudal sin corregir";
                                break;
                            case 29:
                                entrada[4] = "Cromatografía fija";
                                break;
                        }

                        break;

                    case 2:
                        switch (ev)
                        {
                            case 1:
                                entrada[4] = "Transmisor de Temperatura";
                                break;
                            case 2:
                                entrada[4] = "Transmisor de Presión";
                                break;
                            case 3:
                                entrada[4] = "Transmisor de Presión Diferencial";
                                break;
                            case 5:
                                entrada[4] = "Salida 4 - 20mA";
                                break;
                            default:
                                break;
                        }

                        break;

                    case 3:
                        switch (ev)
                        {
                            case 1:
                                entrada[4] = "Reinicio (arranque)";
                                break;
                            case 2:
                                entrada[4] = "Apagado";
                                break;
                            case 3:
                                entrada[4] = "Acceso Administrador";
                                break;
                            case 4:
                                entrada[4] = "Acceso Operador";
                                break;
                            case 5:
                                entrada[4] = "RTD Desconectada";
                                break;
                            case 6:
                                entrada[4] = "RTD Conectada";
                                break;
                            case 7:
                                entrada[4] = "Sensor Presión Desconectado";
                                break;
                            case 8:
                                entrada[4] = "Sensor Presión Conectado";
                                break;
                            case 9:
                                entrada[4] = "Sensor P. Auxiliar Desconectado";
                                break;
                            case 10:
                                entrada[4] = "Sensor P. Auxiliar Conectado";
                                break;
                            case 11:
                                entrada[4] = "Acceso Teclado";
                                break;
                            case 14:
                                entrada[4] = "Telemetría Habilitada";
                                break;
                            case 15:
                                entrada[4] = "Telemetría Deshabilitada";
                                break;
                            case 16:
                                entrada[4] = "Acceso Serie DalvaRa";
                                break;
                            case 17:
                                entrada[4] = "Acceso USB DalvaRa";
                                break;
                            case 18:
                                entrada[4] = "Acceso IrDa DalvaRa";
                                break;
                            case 19:
                                entrada[4] = "Error Acceso Memoria";
                                break;
                            case 20:
                                entrada[4] = "Salida 4-20mA Habilitada";
                                break;
                            case 21:
                                entrada[4] = "Salida 4-20mA Deshabilitada";
                                break;
                        }

                        break;
                }

                // After the event byte the offset has moved 18 bytes past inicioEntrada, so with
                // this layout the realignment below adds 0.
                offset++;
                eventos.AgregarEntrada(entrada);
                eventosAuditables.AgregarEntrada(entrada);
                offset += 18 - (offset - inicioEntrada);
            }

            // Only Eventos is synchronized; the auditable list received the same rows without a
            // sincronizar call here.
            eventos.sincronizar();
            return true;
        }
        protected override bool manejador0x2A(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x2A(f, respuesta, c);
        }

        protected override bool manejador0x2B(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x2B(f, respuesta, c);
        }

        protected override bool manejador0x2C(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x2C(f, respuesta, c);
        }

        protected override bool manejador0x30(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x30(f, respuesta, c);
        }

        protected override bool manejador0x31(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x31(f, respuesta, c);
        }

        protected override bool manejador0x36(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x36(f, respuesta, c);
        }

        protected override bool manejador0x37(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x37(f, respuesta, c);
        }

        protected override bool manejador0x42(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x42(f, respuesta, c);
        }

        protected override bool manejador0x43(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x43(f, respuesta, c);
        }

        protected override bool manejador0x4A(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x4A(f, respuesta, c);
        }

        protected override bool manejador0x4B(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x4B(f, respuesta, c);
        }

        protected override bool manejador0x50(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x50(f, respuesta, c);
        }

        protected override bool manejador0x51(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x51(f, respuesta, c);
        }

        protected override bool manejador0x52(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x52(f, respuesta, c);
        }

        protected override bool manejador0x53(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x53(f, respuesta, c);
        }

        protected override bool manejador0x55(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x55(f, respuesta, c);
        }

        protected override bool manejador0x56(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x56(f, respuesta, c);
        }

        protected override bool manejador0x57(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x57(f, respuesta, c);
        }

        protected override bool manejador0x58(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x58(f, respuesta, c);
        }

        protected override void reporteAuditComienzo(Reporte r)
        {
            base.reporteAuditComienzo(r);
        }

        protected override void reporteAuditError(ReporteCodigoError c, Reporte r)
        {
            base.reporteAuditError(c, r);
        }

        protected override void reporteAuditFin(Reporte r)
        {
            base.reporteAuditFin(r);
        }

        protected override void reporteConfigNuevaLinea(string linea, Reporte r)
        {
            base.reporteConfigNuevaLinea(linea, r);
        }

        /// <summary>
        /// offset is passed by reference, so any advance the base makes is seen by the caller.
        /// </summary>
        protected override List<object> tomarEntradaHistorico(int registro, byte[] respuesta, ref int offset)
        {
            return base.tomarEntradaHistorico(registro, respuesta, ref offset);
        }
    }
}
