/*
 * Reads, writes and describes the configuration, live values, gas composition, display flags,
 * alarms and historic records of a device reached through serial port settings passed to the base
 * class, and includes a helper that resends a fixed gas composition on a background thread. The
 * setup overrides build a tree of variables addressed by facility, group and name, then bind
 * numbered functions to handler methods. Each handler decodes the response byte array at fixed
 * offsets into those variables and calls sincronizar on them. A packed SistemaUnidades byte holds
 * the pressure, temperature and volume units; decoding it ends in configUnidades, which relabels
 * every variable and rebuilds the unit objects used by historics, calibration and alarms. Historic
 * downloads turn dates into ring-buffer slots from the device pointers and the date of the last
 * recorded slot, then run a Secuencia that ends by sending the last downloaded date back.
 */
namespace Correctoras.src.core.ModelUCV
{
    using Correctoras.src.core.Unidades;
    using Correctoras.src.core.enums;
    using Correctoras.Properties;
    using Correctoras.src.core;
    using Correctoras.src.core.ModelUCV.Alarmas;
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Almost every member here falls into one of four kinds: agregar* methods build the variable
    /// tree, agregarFuncion* methods register a function number with its handler, manejador*
    /// methods decode a response, and confeccionar* methods fill report variables. They share no
    /// fields of their own and reach device state only through variables looked up by their exact
    /// path strings, so a renamed group or variable breaks every lookup that spells the old path.
    /// </summary>
    public class UCV_117_Ver02 : UCV_117_Ver01
    {
        /// <summary>
        /// Both progress events are copied into the download Secuencia at the moment a download
        /// starts, because += on an event field reads its current delegate. A handler subscribed
        /// after leerRegistrosHistoricosDiarios or leerRegistrosHistoricosHorarios has started
        /// therefore gets no progress from that run, only from the next one.
        /// </summary>
        public event Secuencia.Progreso ProgresHistDiarioPorFecha;
        public event Secuencia.Progreso ProgresHistHorarioPorFecha;

        /// <summary>
        /// The serial settings and the frame validation type go to the base constructor unchanged;
        /// the body only replaces the display name.
        /// </summary>
        public UCV_117_Ver02(string com, int baudRate, int dataBit, Parity parity, StopBits stop, bool trabajarSinConexion, TipoValidTrama valTipo = TipoValidTrama.LRC)
            : base(com, baudRate, dataBit, parity, stop, trabajarSinConexion, valTipo)
        {
            // The assignment runs after the base constructor has finished, so it replaces whatever
            // name the base class set there.
            this.Nombre = "UCV-117";
        }

        public override int major()
        {
            return 4;
        }

        public override int minor()
        {
            return 0;
        }

        public override int build()
        {
            return 1;
        }

        public override int revision()
        {
            return 0;
        }

        /// <summary>
        /// Like the other base-condition properties below, this looks the variable up by path on
        /// every access instead of caching it. It therefore always returns whatever object is
        /// currently in the tree under that path.
        /// </summary>
        public override VariableSimple KFactor => (VariableSimple)variable("Cálculo y Sistema", "Medidor", "Factor Medidor");

        public override VariableSimple PresionAtmosferica
        {
            get
            {
                return (VariableSimple)variable("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica");
            }
        }

        public override VariableSimple PresionBase
        {
            get
            {
                return (VariableSimple)variable("Cálculo y Sistema", "Condiciones Base", "Presión Base");
            }
        }

        public override VariableSimple TemperaturaBase
        {
            get
            {
                return (VariableSimple)variable("Cálculo y Sistema", "Condiciones Base", "Temperatura Base");
            }
        }

        /// <summary>
        /// These four properties are live lookups of the variables that agregarCalculoSistema
        /// creates. MetodoCalculoFpv, the Unidades* properties, configUnidades and the report code
        /// all go through them.
        /// </summary>
        public VariableSimple varMetodoDeCalculoFpv
        {
            get
            {
                return variableSimple("Cálculo y Sistema", "Calculo Fpv", "Método de Cálculo Fpv");
            }
        }

        public VariableSimple varUnidadDePresion
        {
            get
            {
                return variableSimple("Cálculo y Sistema", "Sistema Unidades", "Presión");
            }
        }

        public VariableSimple varUnidadDeTemperatura
        {
            get
            {
                return variableSimple("Cálculo y Sistema", "Sistema Unidades", "Temperatura");
            }
        }

        public VariableSimple varUnidadDeVolumen
        {
            get
            {
                return variableSimple("Cálculo y Sistema", "Sistema Unidades", "Volumen");
            }
        }

        /// <summary>
        /// The getter unboxes Dato straight to byte. Until a setter or a response has stored a
        /// boxed byte, it throws instead of returning a default value.
        /// </summary>
        public byte MetodoCalculoFpv
        {
            get
            {
                return (byte)this.varMetodoDeCalculoFpv.Dato;
            }
            set
            {
                // The setter stores 0 or 255 when the check accepts the value. Anything the check
                // rejects is stored as byte.MaxValue, which equals TipoMetodoCalculo.AGA8, so
                // bloquearEdicionVariablesCroma then treats the composition as AGA8.
                if (Utilidades.perteneceAEnumeracion(value, typeof(TipoMetodoCalculo)))
                {
                    this.varMetodoDeCalculoFpv.Dato = value;
                }
                else
                {
                    this.varMetodoDeCalculoFpv.Dato = byte.MaxValue;
                }
            }
        }

        /// <summary>
        /// The three unit properties share one packed byte, the internal SistemaUnidades variable.
        /// Pressure uses bits 0–1, volume bits 4–5 and temperature bits 6–7. Each setter validates
        /// only its own bits, stores them in its own variable, then writes them back into
        /// SistemaUnidades without touching the other bits.
        /// </summary>
        public byte UnidadesDePresion
        {
            get
            {
                return (byte)this.varUnidadDePresion.Dato;
            }
            set
            {
                VariableSimple simple = this.variableSimple("Cálculo y Sistema", "Interna", "SistemaUnidades");
                // The mask 3 keeps bits 0–1, the range where the UnidadPresion values 0–3 sit. Any
                // other bits in value are dropped, so sincronizarDatos can pass the whole
                // SistemaUnidades byte here.
                byte mascara = 3;
                byte unidad = (byte)(value & mascara);
                if (Utilidades.perteneceAEnumeracion(unidad, typeof(UnidadPresion)))
                {
                    this.varUnidadDePresion.Dato = unidad;
                }
                else
                {
                    // A rejected code falls back to 0, which is BAR in UnidadPresion and "bar"
                    // among the possible values of the variable.
                    this.varUnidadDePresion.Dato = (byte)0;
                }
                // Worked example: with SistemaUnidades at 0x52 and value 1, unidad becomes 1; 0x52
                // & ~3 gives 0x50, and OR-ing 1 stores 0x51. Bits 2–7 keep their earlier values.
                byte sistemaUnidades = (byte)simple.Dato;
                sistemaUnidades = (byte)(sistemaUnidades & ~mascara);
                sistemaUnidades = (byte)(sistemaUnidades | ((byte)this.varUnidadDePresion.Dato));
                simple.Dato = sistemaUnidades;
            }
        }

        public byte UnidadesDeTemperatura
        {
            get
            {
                return (byte)this.varUnidadDeTemperatura.Dato;
            }
            set
            {
                VariableSimple simple = this.variableSimple("Cálculo y Sistema", "Interna", "SistemaUnidades");
                // The mask 0xC0 keeps bits 6–7, but UnidadTemperatura only has 0 and 0x40. A
                // masked 0x80 or 0xC0 is not a member of the enum, so it takes the fallback
                // branch.
                byte mascara = 0xc0;
                byte unidad = (byte)(value & mascara);
                if (Utilidades.perteneceAEnumeracion(unidad, typeof(UnidadTemperatura)))
                {
                    this.varUnidadDeTemperatura.Dato = unidad;
                }
                else
                {
                    // A rejected code stores 0, which is ºC both in the enum and among the
                    // possible values of the variable.
                    this.varUnidadDeTemperatura.Dato = (byte)0;
                }
                // Same merge as for pressure: with SistemaUnidades at 0x11 and value 0x40, the
                // byte becomes 0x11 & ~0xC0 = 0x11, then 0x11 | 0x40 = 0x51.
                byte sistemaUnidades = (byte)simple.Dato;
                sistemaUnidades = (byte)(sistemaUnidades & ~mascara);
                sistemaUnidades = (byte)(sistemaUnidades | ((byte)this.varUnidadDeTemperatura.Dato));
                simple.Dato = sistemaUnidades;
            }
        }

        public byte UnidadesDeVolumen
        {
            get
            {
                return (byte)this.varUnidadDeVolumen.Dato;
            }
            set
            {
                VariableSimple simple = this.variableSimple("Cálculo y Sistema", "Interna", "SistemaUnidades");
                // The mask 0x30 keeps bits 4–5, while UnidadVolumen only has 0 and 0x10. A masked
                // 0x20 or 0x30 is therefore not a member and is replaced by 0, which stands for
                // m³.
                byte mascara = 0x30;
                byte unidad = (byte)(value & mascara);
                if (Utilidades.perteneceAEnumeracion(unidad, typeof(UnidadVolumen)))
                {
                    this.varUnidadDeVolumen.Dato = unidad;
                }
                else
                {
                    this.varUnidadDeVolumen.Dato = (byte)0;
                }
                // The other unit bits survive the merge. For example, 0x41 with volume 0x10
                // becomes 0x41 & ~0x30 = 0x41, then 0x41 | 0x10 = 0x51.
                byte sistemaUnidades = (byte)simple.Dato;
                sistemaUnidades = (byte)(sistemaUnidades & ~mascara);
                sistemaUnidades = (byte)(sistemaUnidades | ((byte)this.varUnidadDeVolumen.Dato));
                simple.Dato = sistemaUnidades;
            }
        }

        /// <summary>
        /// After the base configuration read, functions 0x55 and 0x57 run. Their handlers store the
        /// daily and hourly last-downloaded dates that the device reports.
        /// </summary>
        public override void leerTodaConfiguracion(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            base.leerTodaConfiguracion(valTipo);
            this.leerUltimoRegistroDiarioDescargado(valTipo);
            this.leerUltimaRegistroHorarioDescargado(valTipo);
        }

        /// <summary>
        /// These four date properties only keep the range that the *PorFecha download methods were
        /// asked for. Their getters unbox Dato to DateTime, so reading one before any download has
        /// stored a date throws.
        /// </summary>
        public virtual DateTime regHistoricoHorarioDesdeFecha
        {
            get
            {
                return (DateTime)((VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_desde_fecha")).Dato;
            }
            set
            {
                ((VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_desde_fecha")).Dato = value;
            }
        }

        public virtual DateTime regHistoricoHorarioHastaFecha
        {
            get
            {
                return (DateTime)((VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_hasta_fecha")).Dato;
            }
            set
            {
                ((VariableSimple)this.variable("Históricos", "Internas", "Horarios_registro_hasta_fecha")).Dato = value;
            }
        }

        public virtual DateTime regHistoricoDiarioDesdeFecha
        {
            get
            {
                return (DateTime)((VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_desde_fecha")).Dato;
            }
            set
            {
                ((VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_desde_fecha")).Dato = value;
            }
        }

        public virtual DateTime regHistoricoDiarioHastaFecha
        {
            get
            {
                return (DateTime)((VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_hasta_fecha")).Dato;
            }
            set
            {
                ((VariableSimple)this.variable("Históricos", "Internas", "Diarios_registro_hasta_fecha")).Dato = value;
            }
        }

        /// <summary>
        /// Turns the two dates into hourly ring slots, keeps the dates for later reference, and
        /// downloads the slot range. Example: with pointer 50 and the last recorded hour at 10:00,
        /// the dates 07:00 and 09:00 of that day give slots 46 and 48.
        /// </summary>
        public virtual bool leerRegistrosHistoricosHorariosPorFecha(DateTime desde, DateTime hasta)
        {
            // The slot conversion needs PunteroHistoricoHorario and
            // FechaRegistroUltimoPunteroHorarioGrabado to be loaded first. The result lies in [0,
            // CantidadRegHistHorarios), so the short cast keeps the value as long as that capacity
            // fits in a short.
            short desde2 = (short)this.traducirHorario(desde);
            short hasta2 = (short)this.traducirHorario(hasta);
            // The dates are stored before the download starts, so the range is still kept even if
            // the sequence is later cancelled.
            this.regHistoricoHorarioDesdeFecha = desde;
            this.regHistoricoHorarioHastaFecha = hasta;
            return this.leerRegistrosHistoricosHorarios(desde2, hasta2);
        }

        /// <summary>
        /// Daily counterpart of the hourly method above; it uses traducirDiario, which counts whole
        /// days back from the date of the last recorded daily slot.
        /// </summary>
        public virtual bool leerRegistrosHistoricosDiariosPorFecha(DateTime desde, DateTime hasta)
        {
            short desde2 = (short)this.traducirDiario(desde);
            short hasta2 = (short)this.traducirDiario(hasta);
            this.regHistoricoDiarioDesdeFecha = desde;
            this.regHistoricoDiarioHastaFecha = hasta;
            return this.leerRegistrosHistoricosDiarios(desde2, hasta2);
        }

        /// <summary>
        /// Builds a function sequence that reads hourly records from slot desde to slot hasta, then
        /// starts it. The list of read entries is cleared first, so HistoricoHorarios only holds
        /// the records of this download.
        /// </summary>
        public override bool leerRegistrosHistoricosHorarios(short desde, short hasta)
        {
            // Each byte that calcularSecuendia returns is used below as an index into the
            // three-entry code array, so it must be 0, 1 or 2, or the lookup throws
            // IndexOutOfRangeException.
            List<byte> list = Secuencia.calcularSecuendia(desde, hasta, CantidadRegHistHorarios);
            List<byte> list2 = new List<byte>();
            byte[] buffer = new byte[] { 0x4b, 0x2b, 11 };
            for (int i = 0; i < list.Count; i++)
            {
                list2.Add(buffer[list[i]]);
            }
            // The last step is function 0x58, which agregarFuncionLectruraUltimoRegistros
            // registers to send the "Ultimo registro horario descargado" variable.
            // finFuncionHistoricosHorarios fills that variable from the downloaded entries.
            list2.Add(0x58);
            this.HistoricoHorarios.BorrarTodasEntradas();
            // desde and hasta are slot numbers, not dates. The field for the last read slot starts
            // at desde, before anything has been read.
            this.regHistoricoHorarioDesde = desde;
            this.regHistoricoHorarioHasta = hasta;
            this.regHistoricoHorarioUltimo = desde;
            // Each call replaces secDescargar with a new sequence. The handlers below are attached
            // only to this new object.
            this.secDescargar = new Secuencia(list2.ToArray(), this);
            this.secDescargar.InfoProgreso += this.ProgresHistHorarioPorFecha;
            this.secDescargar.EnInicio += new Secuencia.Iniciada(this.InicioDescarga);
            // finFuncionHistoricosHorarios ignores the function number it gets and recomputes the
            // last downloaded hourly date from the entries read so far.
            this.secDescargar.EnFuncionFin += new Secuencia.FinalizoFunc(this.finFuncionHistoricosHorarios);
            this.secDescargar.EnFinal += new Secuencia.Finalizada(this.FinDescarga);
            this.secDescargar.EnCancelada += new Secuencia.Cancelada(this.DescargaCancelada);
            // The method returns true whatever Ejecutar does. The outcome is reported only through
            // the handlers attached above.
            this.secDescargar.Ejecutar(this.TipoValidacionTrama);
            return true;
        }

        /// <summary>
        /// Daily mirror of the hourly download. It uses the daily code array, ends with function
        /// 0x56, which sends the daily downloaded-date variable, and refreshes that date through
        /// finFuncionHistoricosDiarios.
        /// </summary>
        public override bool leerRegistrosHistoricosDiarios(short desde, short hasta)
        {
            List<byte> list = Secuencia.calcularSecuendia(desde, hasta, CantidadRegHistDiarios);
            List<byte> list2 = new List<byte>();
            byte[] buffer = new byte[] { 0x4a, 0x2a, 10 };
            for (int i = 0; i < list.Count; i++)
            {
                list2.Add(buffer[list[i]]);
            }
            list2.Add(0x56);
            this.HistoricoDiarios.BorrarTodasEntradas();
            this.regHistoricoDiarioDesde = desde;
            this.regHistoricoDiarioHasta = hasta;
            this.regHistoricoDiarioUltimo = desde;
            this.secDescargar = new Secuencia(list2.ToArray(), this);
            this.secDescargar.InfoProgreso += this.ProgresHistDiarioPorFecha;
            this.secDescargar.EnInicio += new Secuencia.Iniciada(this.InicioDescarga);
            this.secDescargar.EnFuncionFin += new Secuencia.FinalizoFunc(this.finFuncionHistoricosDiarios);
            this.secDescargar.EnFinal += new Secuencia.Finalizada(this.FinDescarga);
            this.secDescargar.EnCancelada += new Secuencia.Cancelada(this.DescargaCancelada);
            this.secDescargar.Ejecutar(this.TipoValidacionTrama);
            return true;
        }

        /// <summary>
        /// Checks the base temperature and base pressure against the ranges given in
        /// agregarCalculoSistema: -10 to 100 for temperature and 0.5 to 2.0 for pressure. Each
        /// failing check sets errorMsg and clears the result.
        /// </summary>
        public override bool puedeEscribirPresionTemperatura(out string errorMsg)
        {
            bool flag = true;
            errorMsg = "";
            VariableSimple simple = this.variableSimple("Cálculo y Sistema", "Condiciones Base", "Temperatura Base");
            // The value is passed to valorEnRango as text through Dato.ToString(), so a variable
            // that has never been loaded (Dato null) throws here.
            if (!simple.valorEnRango(simple.Dato.ToString()))
            {
                errorMsg = "\n-Temperatura Base.";
                flag = false;
            }
            VariableSimple simple2 = this.variableSimple("Cálculo y Sistema", "Condiciones Base", "Presión Base");
            if (!simple2.valorEnRango(simple2.Dato.ToString()))
            {
                errorMsg = "\n-Presión Base.";
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Applies the same range test to the meter factor, using the limits and allowed values
        /// that agregarCalculoSistema gives it.
        /// </summary>
        public override bool puedeEscribirMedidor(out string errorMsg)
        {
            bool flag = true;
            errorMsg = "";
            VariableSimple simple = this.variableSimple("Cálculo y Sistema", "Medidor", "Factor Medidor");
            if (!simple.valorEnRango(simple.Dato.ToString()))
            {
                errorMsg = "\n-Factor Medidor.";
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Points the internal hourly record index one slot below the device pointer, then reads
        /// that record with function 11. manejador0x0B then takes the date of the last recorded
        /// hourly slot from that record.
        /// </summary>
        public virtual void leerRegHistHorarioUltimoGrabado()
        {
            VariableSimple simple = this.variableSimple("Históricos", "Internas", "Horarios_registro_ultimo");
            // Dato must hold a boxed short, because the unboxing cast accepts no other type; the
            // result is then widened to int.
            int num = (short)this.variableSimple("Históricos", "Punteros", "Puntero Horario").Dato;
            // Worked examples: pointer 5 stores 4, pointer 0 stores -1, and pointer -1 is raised
            // to 0 first, so it also stores -1.
            if (num < 0)
            {
                num++;
            }
            simple.Dato = (short)(num - 1);
            // Unlike the date-based reads, this always uses LRC framing instead of
            // TipoValidacionTrama.
            this.ejecutarFuncion(11, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Daily counterpart: it stores the daily pointer minus one (with the same adjustment for
        /// negative pointers) and runs function 10, whose handler manejador0x0A updates
        /// FechaRegistroUltimoPunteroDiarioGrabado.
        /// </summary>
        public virtual void leerRegHistDiarioUltimoGrabado()
        {
            VariableSimple simple = this.variableSimple("Históricos", "Internas", "Diarios_registro_ultimo");
            int num = (short)this.variableSimple("Históricos", "Punteros", "Puntero Diario").Dato;
            if (num < 0)
            {
                num++;
            }
            simple.Dato = (short)(num - 1);
            this.ejecutarFuncion(10, TipoValidTrama.LRC);
        }

        /// <summary>
        /// These two private helpers read the dates that the device holds for the last downloaded
        /// hourly (0x57) and daily (0x55) records; manejador0x57 and manejador0x55 store them.
        /// </summary>
        private void leerUltimaRegistroHorarioDescargado(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(0x57, valTipo);
        }

        private void leerUltimoRegistroDiarioDescargado(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(0x55, valTipo);
        }

        /// <summary>
        /// Scales every component except SPRG so that together they add up to 100. Example: a total
        /// of 98 gives a factor of 100/98 ≈ 1.0204, which turns Metano 95 into about 96.94.
        /// </summary>
        public override void forzarNormalizacion()
        {
            float num = this.noNormalizado();
            Grupo g = this.cromatografia();
            VariableSimple spg = this.variableSimple("Composición de gas", "Cromatografía", "SPRG");
            // If the total is 0, the float division gives infinity without throwing, and each
            // component becomes NaN (0 × ∞) or infinity.
            float num2 = 100f / num;
            foreach (VariableSimple simple3 in g.Variables)
            {
                // SPRG is left out by reference to the looked-up variable, while noNormalizado
                // leaves it out by comparing the name; both refer to the same entry in the
                // composition group.
                if (simple3 != spg)
                {
                    simple3.Dato = num2 * ((float)simple3.Dato);
                }
            }
        }

        /// <summary>
        /// Puts the whole gap to 100 on Metano. Example: a total of 99.5 with Metano at 95 sets
        /// Metano to 95.5; a total of 101 with Metano at 0.5 would give -0.5, so the method throws.
        /// </summary>
        public override void normalizarPorMetano()
        {
            float num = this.noNormalizado();
            VariableSimple simple = this.variableSimple("Composición de gas", "Cromatografía", "Metano");
            float num2 = ((float)simple.Dato) + (100f - num);
            // The range is checked before the value is stored, so a rejected adjustment leaves
            // Metano unchanged.
            if ((num2 < 0f) || (num2 > 100f))
            {
                throw new Exception("No se puede normalizar por Metano. Revise los datos ingresados.");
            }
            simple.Dato = num2;
        }

        /// <summary>
        /// Adds up every composition variable except the one named "SPRG". Each Dato is unboxed as
        /// float, so a component that is null or of another type throws InvalidCastException or
        /// NullReferenceException.
        /// </summary>
        public override float noNormalizado()
        {
            float num = 0f;
            foreach (VariableSimple simple2 in this.grupo("Composición de gas", "Cromatografía").Variables)
            {
                if (!simple2.Nombre.Equals("SPRG"))
                {
                    num += ((float)simple2.Dato);
                }
            }
            return num;
        }

        /// <summary>
        /// Maps a date to a daily ring slot by counting days back from the last recorded daily slot
        /// (pointer − 1). Example: pointer 10 and last date the 10th, so the date of the 7th is 3
        /// days back and gives slot 6.
        /// </summary>
        public virtual int traducirDiario(DateTime fecha)
        {
            int posicionPuntero = this.PunteroHistoricoDiario - 1;
            DateTime fechaUltimoRegistro = this.FechaRegistroUltimoPunteroDiarioGrabado;
            // TimeSpan.Days drops the partial day, so a date 3 days and 20 hours before counts as
            // 3 days. A date after the last record gives negative days and a slot ahead of the
            // pointer.
            int dias = fechaUltimoRegistro.Subtract(fecha).Days;
            int posicion = posicionPuntero - dias;
            // In C# the remainder keeps the sign of the dividend, so -4 % N stays -4 and the next
            // step turns it into N − 4, counted back from the end of the ring.
            posicion %= CantidadRegHistDiarios;
            if (posicion < 0)
            {
                posicion = CantidadRegHistDiarios + posicion;
            }
            return posicion;
        }

        /// <summary>
        /// Hourly version of the same mapping. Example: pointer 50, last record 10:00 and a
        /// requested time of 07:30 the same day give a difference of 2 h 30 min, so 2 hours, and
        /// the result is slot 47.
        /// </summary>
        public virtual int traducirHorario(DateTime fecha)
        {
            int posicionPuntero = this.PunteroHistoricoHorario - 1;
            DateTime fechaUltimoRegistro = this.FechaRegistroUltimoPunteroHorarioGrabado;
            TimeSpan diferencia = fechaUltimoRegistro.Subtract(fecha);
            // 0x18 is 24 hours per day. Minutes and seconds of the difference are dropped, so any
            // time inside an hour maps to the same slot.
            int horasDiferencia = (diferencia.Days * 0x18) + diferencia.Hours;
            int posicion = posicionPuntero - horasDiferencia;
            posicion %= CantidadRegHistHorarios;
            if (posicion < 0)
            {
                posicion = CantidadRegHistHorarios + posicion;
            }
            return posicion;
        }

        /// <summary>
        /// Reaches the object created in agregarConfiguraAlarmas by its path. reasignarUnidadesBase
        /// uses this property to swap the alarm units.
        /// </summary>
        public ConfiguracionAlarma ConfiguracionAlarma => (ConfiguracionAlarma)this.variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas");

        /// <summary>
        /// After the base registration, this drops the base definitions and handlers for functions
        /// 0x51, 0x52, 6 and 0x42 and registers this model's versions through the overrides. It
        /// then adds the four functions for the last downloaded records.
        /// </summary>
        protected override void agregarFunciones()
        {
            base.agregarFunciones();
            // Handlers are removed by passing a new delegate to the same method, which matches the
            // one added earlier. If removal were skipped, the re-registration below would leave
            // two handlers on one number.
            this.quitarManejadorFuncion(0x51, new FuncionHandler(this.manejador0x51));
            this.quitarManejadorFuncion(0x52, new FuncionHandler(this.manejador0x52));
            this.quitarFuncion(0x51);
            this.quitarFuncion(0x52);
            this.agregarFuncionLeerVariablesDisplay();
            this.agregarFuncionEscrituraVariablesDisplay();
            this.quitarManejadorFuncion(6, new FuncionHandler(this.manejador0x06));
            this.quitarFuncion(6);
            // This call relies on the removal of function 6 just above, because
            // agregarFuncionLeerActualesInstantaneos adds function 6 again without checking for an
            // existing one.
            this.agregarFuncionLeerActualesInstantaneos();
            this.quitarManejadorFuncion(0x42, new FuncionHandler(this.manejador0x42));
            this.quitarFuncion(0x42);
            // The 0x42 removal above is repeated inside agregarFuncionLeerConfiguraAlarmas, so
            // there is still exactly one definition of that function at the end.
            this.agregarFuncionLeerConfiguraAlarmas();
            this.agregarFuncionLectruraUltimoRegistros();
        }

        /// <summary>
        /// 0x55 and 0x57 are reads that send no variables. 0x56 and 0x58 send the "Ultimo registro
        /// … descargado" variables, which agregarHistoricos creates under the group "Interna"
        /// (singular). Their handlers only return true.
        /// </summary>
        private void agregarFuncionLectruraUltimoRegistros()
        {
            Funcion func = this.crearFuncion(0x55, 6, new Variable[0]);
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(0x55, new FuncionHandler(this.manejador0x55));
            func = this.crearFuncion(0x56, 3, new Variable[] { this.variable("Históricos", "Interna", "Ultimo registro diario descargado") });
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(0x56, new FuncionHandler(this.manejador0x56));
            func = this.crearFuncion(0x57, 6, new Variable[0]);
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(0x57, new FuncionHandler(this.manejador0x57));
            func = this.crearFuncion(0x58, 3, new Variable[] { this.variable("Históricos", "Interna", "Ultimo registro horario descargado") });
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(0x58, new FuncionHandler(this.manejador0x58));
        }

        /// <summary>
        /// Nothing here keeps alarma. ConfiguracionAlarma, confeccionarAlarmas and manejador0x42
        /// find it later by the path "Eventos y alarmas\Configuración Alarmas\Configuración
        /// Alarmas".
        /// </summary>
        protected override void agregarConfiguraAlarmas()
        {
            Facilidad f = this.facilidad("Eventos y alarmas");
            Grupo g = new Grupo("Configuración Alarmas", f);
            // The eight units come in base/current pairs for temperature, pressure, volume and
            // flow. reasignarUnidadesBase passes a new array in the same order, so the two lists
            // must stay aligned.
            Unidad[] unidades = new Unidad[] { unidadTempBase, unidadTempActual, unidadPresionBase, unidadPresionActual, unidadVolumenBase, unidadVolumenActual, unidadCaudalBase, unidadCaudalActual };
            ConfiguracionAlarma alarma = new ConfiguracionAlarma("Configuración Alarmas", g, unidades)
            {
                Editable = true
            };
        }

        /// <summary>
        /// Creates the calculation and system variables with the allowed values of each. The order
        /// in which they are sent and received is set separately by
        /// agregarFuncionEscribirConfiguracion and sincronizarDatos.
        /// </summary>
        protected override void agregarCalculoSistema()
        {
            // The allowed codes 0 and 0xFF match TipoMetodoCalculo.NX19 and
            // TipoMetodoCalculo.AGA8, which the MetodoCalculoFpv setter and
            // bloquearEdicionVariablesCroma compare against.
            VariableSimple simple = base.agregarVarSimple("Cálculo y Sistema\\Calculo Fpv\\Método de Cálculo Fpv", true, "", null, "", null, TipoValidExpresion.Ninguna);
            simple.agregarValorPosible((byte)0, "NX19");
            simple.agregarValorPosible((byte)0xff, "AGA8 DETALLADO");
            VariableSimple simple2 = base.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Presión", true, "", null, "", null, TipoValidExpresion.Ninguna);
            simple2.agregarValorPosible((byte)0, "bar");
            simple2.agregarValorPosible((byte)1, "psi");
            simple2.agregarValorPosible((byte)2, "kg/cm²");
            simple2.agregarValorPosible((byte)3, "kPa");
            // The temperature codes 0/0x40 and the volume codes 0/0x10 are already at their bit
            // positions in SistemaUnidades. The masked bits can therefore be stored as they are,
            // and interpretar still finds their labels.
            VariableSimple simple3 = base.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Temperatura", true, "", null, "", null, TipoValidExpresion.Ninguna);
            simple3.agregarValorPosible((byte)0, "ºC");
            simple3.agregarValorPosible((byte)0x40, "ºF");
            VariableSimple simple4 = base.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Volumen", true, "", null, "", null, TipoValidExpresion.Ninguna);
            simple4.agregarValorPosible((byte)0, "m³");
            simple4.agregarValorPosible((byte)0x10, "pie³");
            ((VariableSimple)this.agregarVariableInterna(@"Cálculo y Sistema\Interna\SistemaUnidades")).Dato = (byte)0;
            // Both pressures accept 0.5 to 2.0 in bar and show 3 decimals. The base temperature
            // accepts -10 to 100 ºC with 2 decimals; puedeEscribirPresionTemperatura tests against
            // these ranges.
            this.agregarVarSimple(@"Cálculo y Sistema\Condiciones Base\Presión Atmosférica", true, "bar", null, 0.5, 2.0, null, "", null, TipoValidExpresion.Ninguna).Presicion = 3;
            this.agregarVarSimple(@"Cálculo y Sistema\Condiciones Base\Presión Base", true, "bar", null, 0.5, 2.0, null, "", null, TipoValidExpresion.Ninguna).Presicion = 3;
            this.agregarVarSimple(@"Cálculo y Sistema\Condiciones Base\Temperatura Base", true, "ºC", null, -10, 100, null, "", null, TipoValidExpresion.Ninguna).Presicion = 2;
            base.agregarVarSimple(@"Cálculo y Sistema\Hora de Contrato\Hora de Contrato", true, "horas", null, "", null, TipoValidExpresion.Ninguna);
            this.agregarVarSimple(@"Cálculo y Sistema\Medidor\Factor Medidor", true, "p/m³", null, 0, 0, new object[] { 0 }, "", null, TipoValidExpresion.Ninguna).Presicion = 3;
            base.agregarVarSimple(@"Cálculo y Sistema\Medidor\Preset de pulsos", true, "m³", null, "", null, TipoValidExpresion.Ninguna).Presicion = 1;
            VariableSimple simple5 = base.agregarVarSimple(@"Cálculo y Sistema\Medidor\Entrada de pulsos", true, "", null, "", null, TipoValidExpresion.Ninguna);
            simple5.agregarValorPosible((byte)0, "Baja frecuencia");
            simple5.agregarValorPosible((byte)0xff, "Alta frecuencia");
            base.agregarVarSimple(@"Cálculo y Sistema\Contraseña\Contraseña", true, "", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple(@"Cálculo y Sistema\ID\Identificación", true, "", null, "", null, TipoValidExpresion.Ninguna);
            // The firmware version is created with false where the other fields pass true, yet it
            // is still part of the write list of function 2.
            base.agregarVarSimple(@"Cálculo y Sistema\Versión Firmware\Versión Firmware", false, "", null, "", null, TipoValidExpresion.Ninguna);
        }

        /// <summary>
        /// "Interna" and "Internas" are two separate groups. The downloaded-date variables live in
        /// "Interna", and the pointer-date and range variables live in "Internas", so lookups must
        /// use the exact spelling.
        /// </summary>
        protected override void agregarHistoricos()
        {
            base.agregarHistoricos();
            this.agregarVariableInterna(@"Históricos\Interna\Ultimo registro horario descargado");
            this.agregarVariableInterna(@"Históricos\Interna\Ultimo registro diario descargado");
            this.agregarVariableInterna(@"Históricos\Internas\UltimosHorarios_Puntero_FechaHora");
            this.agregarVariableInterna(@"Históricos\Internas\UltimosDiarios_Puntero_FechaHora");
            this.agregarVariableInterna(@"Históricos\Internas\Horarios_registro_desde_fecha");
            this.agregarVariableInterna(@"Históricos\Internas\Horarios_registro_hasta_fecha");
            this.agregarVariableInterna(@"Históricos\Internas\Diarios_registro_desde_fecha");
            this.agregarVariableInterna(@"Históricos\Internas\Diarios_registro_hasta_fecha");
        }

        /// <summary>
        /// The previous-month totals pass false and are left out of the write function 0x53,
        /// although manejador0x06 still fills them from each reading.
        /// </summary>
        protected override void agregarActualesAcumuladosTotalizados()
        {
            base.agregarVarSimple(@"Actuales\Totalizados\Vol. corregido", true, "m³", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple(@"Actuales\Totalizados\Vol. s/corregir", true, "m³", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple(@"Actuales\Totalizados\Vol. corregido mes actual", true, "m³", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple(@"Actuales\Totalizados\Vol. s/corregir mes actual", true, "m³", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple(@"Actuales\Totalizados\Vol. corregido mes anterior", false, "m³", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple(@"Actuales\Totalizados\Vol. s/corregir mes anterior", false, "m³", null, "", null, TipoValidExpresion.Ninguna);
        }

        /// <summary>
        /// Creates 26 display flags, each allowed to be 0 ("No") or 1 ("Si"). The order of creation
        /// here does not matter for the protocol; the order on the wire is fixed by
        /// agregarFuncionEscrituraVariablesDisplay and manejador0x51.
        /// </summary>
        protected override void agregarDisplay()
        {
            VariableSimple s1 = base.agregarVarSimple("Display\\Variables\\Presión Auxiliar", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s1.agregarValorPosible((byte)0, "No");
            s1.agregarValorPosible((byte)1, "Si");
            VariableSimple s = base.agregarVarSimple(@"Display\Variables\Caudal instantáneo corregido", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s.agregarValorPosible((byte)0, "No");
            s.agregarValorPosible((byte)1, "Si");
            VariableSimple s2 = base.agregarVarSimple(@"Display\Variables\Caudal instantáneo sin corregir", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s2.agregarValorPosible((byte)0, "No");
            s2.agregarValorPosible((byte)1, "Si");
            VariableSimple s3 = base.agregarVarSimple(@"Display\Variables\Volumen diario corregido", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s3.agregarValorPosible((byte)0, "No");
            s3.agregarValorPosible((byte)1, "Si");
            VariableSimple s4 = base.agregarVarSimple(@"Display\Variables\Volumen diario sin corregir", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s4.agregarValorPosible((byte)0, "No");
            s4.agregarValorPosible((byte)1, "Si");
            VariableSimple s5 = base.agregarVarSimple(@"Display\Variables\Volumen ayer corregido", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s5.agregarValorPosible((byte)0, "No");
            s5.agregarValorPosible((byte)1, "Si");
            VariableSimple s6 = base.agregarVarSimple(@"Display\Variables\Volumen ayer sin corregir", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s6.agregarValorPosible((byte)0, "No");
            s6.agregarValorPosible((byte)1, "Si");
            VariableSimple s7 = base.agregarVarSimple(@"Display\Variables\Volumen totalizado corregido", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s7.agregarValorPosible((byte)0, "No");
            s7.agregarValorPosible((byte)1, "Si");
            VariableSimple s8 = base.agregarVarSimple(@"Display\Variables\Volumen totalizado sin corregir", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s8.agregarValorPosible((byte)0, "No");
            s8.agregarValorPosible((byte)1, "Si");
            VariableSimple s9 = base.agregarVarSimple(@"Display\Variables\Volumen corregido mes actual", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s9.agregarValorPosible((byte)0, "No");
            s9.agregarValorPosible((byte)1, "Si");
            VariableSimple s10 = base.agregarVarSimple(@"Display\Variables\Volumen sin corregir mes actual", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s10.agregarValorPosible((byte)0, "No");
            s10.agregarValorPosible((byte)1, "Si");
            VariableSimple s11 = base.agregarVarSimple(@"Display\Variables\Volumen corregido mes anterior", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s11.agregarValorPosible((byte)0, "No");
            s11.agregarValorPosible((byte)1, "Si");
            VariableSimple s12 = base.agregarVarSimple(@"Display\Variables\Volumen sin corregir mes anterior", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s12.agregarValorPosible((byte)0, "No");
            s12.agregarValorPosible((byte)1, "Si");
            VariableSimple s13 = base.agregarVarSimple(@"Display\Variables\Volumen proyectado corregido", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s13.agregarValorPosible((byte)0, "No");
            s13.agregarValorPosible((byte)1, "Si");
            VariableSimple s14 = base.agregarVarSimple(@"Display\Variables\Volumen proyectado sin corregir", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s14.agregarValorPosible((byte)0, "No");
            s14.agregarValorPosible((byte)1, "Si");
            VariableSimple s15 = base.agregarVarSimple(@"Display\Variables\Presión", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s15.agregarValorPosible((byte)0, "No");
            s15.agregarValorPosible((byte)1, "Si");
            VariableSimple s16 = base.agregarVarSimple(@"Display\Variables\Temperatura", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s16.agregarValorPosible((byte)0, "No");
            s16.agregarValorPosible((byte)1, "Si");
            VariableSimple s17 = base.agregarVarSimple(@"Display\Variables\Poder calorífico", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s17.agregarValorPosible((byte)0, "No");
            s17.agregarValorPosible((byte)1, "Si");
            VariableSimple s18 = base.agregarVarSimple(@"Display\Variables\Tensión de batería", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s18.agregarValorPosible((byte)0, "No");
            s18.agregarValorPosible((byte)1, "Si");
            VariableSimple s19 = base.agregarVarSimple(@"Display\Variables\Contador mecánico medidor", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s19.agregarValorPosible((byte)0, "No");
            s19.agregarValorPosible((byte)1, "Si");
            VariableSimple s20 = base.agregarVarSimple(@"Display\Variables\Fecha", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s20.agregarValorPosible((byte)0, "No");
            s20.agregarValorPosible((byte)1, "Si");
            VariableSimple s21 = base.agregarVarSimple(@"Display\Variables\Hora", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s21.agregarValorPosible((byte)0, "No");
            s21.agregarValorPosible((byte)1, "Si");
            VariableSimple s22 = base.agregarVarSimple(@"Display\Variables\Factor de corrección total", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s22.agregarValorPosible((byte)0, "No");
            s22.agregarValorPosible((byte)1, "Si");
            VariableSimple s23 = base.agregarVarSimple(@"Display\Variables\Factor de presión", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s23.agregarValorPosible((byte)0, "No");
            s23.agregarValorPosible((byte)1, "Si");
            VariableSimple s24 = base.agregarVarSimple(@"Display\Variables\Factor de temperatura", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s24.agregarValorPosible((byte)0, "No");
            s24.agregarValorPosible((byte)1, "Si");
            VariableSimple s25 = base.agregarVarSimple(@"Display\Variables\Fpv2", true, "", null, "", null, TipoValidExpresion.Ninguna);
            s25.agregarValorPosible((byte)0, "No");
            s25.agregarValorPosible((byte)1, "Si");
        }

        protected override void agregarCromatografia()
        {
            // SPRG is created before the base class adds the other components. It accepts 0.3 to 1
            // and shows 5 decimals.
            VariableSimple v = this.agregarVarSimple("Composición de gas\\Cromatografía\\SPRG", true, "", null, 0.3, 1, null, "", null, TipoValidExpresion.Ninguna);
            v.Presicion = 5;
            base.agregarCromatografia();
        }

        /// <summary>
        /// Function 3 sends no variables. Its reply is decoded by manejador0x03 with the layout
        /// laid out in sincronizarDatos.
        /// </summary>
        protected override void agregarFuncionLeerConfiguracion()
        {
            Funcion func = this.crearFuncion(3, 0x41, new Variable[0]);
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(3, new FuncionHandler(this.manejador0x03));
        }

        /// <summary>
        /// The order of this list must match the offsets that sincronizarDatos reads back: the four
        /// base and meter floats, preset, the password and ID text, the firmware and atmospheric
        /// pressure, two bytes, and finally the packed SistemaUnidades byte.
        /// </summary>
        protected override void agregarFuncionEscribirConfiguracion()
        {
            Funcion func = this.crearFuncion(2, 3, new Variable[] { this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Base"), this.variable("Cálculo y Sistema", "Condiciones Base", "Temperatura Base"), this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"), this.variable("Cálculo y Sistema", "Medidor", "Factor Medidor"), this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos"), this.variable("Cálculo y Sistema", "Contraseña", "Contraseña"), this.variable("Cálculo y Sistema", "ID", "Identificación"), this.variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware"), this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica"), this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos"), this.variable("Cálculo y Sistema", "Calculo Fpv", "Método de Cálculo Fpv"), this.variable("Cálculo y Sistema", "Interna", "SistemaUnidades") });
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(2, new FuncionHandler(this.manejador0x02));
        }

        /// <summary>
        /// Only the total and current-month volumes can be written; the previous-month totals are
        /// read-only through manejador0x06.
        /// </summary>
        protected override void agregarFuncionEscribirTotalizados()
        {
            Funcion func = this.crearFuncion(0x53, 3, new Variable[] { this.variable("Actuales", "Totalizados", "Vol. corregido"), this.variable("Actuales", "Totalizados", "Vol. s/corregir"), this.variable("Actuales", "Totalizados", "Vol. corregido mes actual"), this.variable("Actuales", "Totalizados", "Vol. s/corregir mes actual") });
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(0x53, new FuncionHandler(this.manejador0x53));
        }

        protected override void agregarFuncionLeerActualesInstantaneos()
        {
            Funcion func = this.crearFuncion(6, 110, new Variable[0]);
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(6, new FuncionHandler(this.manejador0x06));
        }

        protected override void agregarFuncionLeerVariablesDisplay()
        {
            Funcion func = this.crearFuncion(0x51, 0x1c, new Variable[0]);
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(0x51, new FuncionHandler(this.manejador0x51));
        }

        /// <summary>
        /// The 26 flags are listed in the same order in which manejador0x51 reads them back, one
        /// byte each. Presión Auxiliar and the two previous-month flags come last.
        /// </summary>
        protected override void agregarFuncionEscrituraVariablesDisplay()
        {
            Funcion func = this.crearFuncion(0x52, 3, new Variable[] { 
                this.variable("Display", "Variables", "Caudal instantáneo corregido"), this.variable("Display", "Variables", "Caudal instantáneo sin corregir"), this.variable("Display", "Variables", "Volumen diario corregido"), this.variable("Display", "Variables", "Volumen diario sin corregir"), this.variable("Display", "Variables", "Volumen ayer corregido"), this.variable("Display", "Variables", "Volumen ayer sin corregir"), this.variable("Display", "Variables", "Volumen totalizado corregido"), this.variable("Display", "Variables", "Volumen totalizado sin corregir"), this.variable("Display", "Variables", "Volumen corregido mes actual"), this.variable("Display", "Variables", "Volumen sin corregir mes actual"), 
                this.variable("Display", "Variables", "Volumen proyectado corregido"), this.variable("Display", "Variables", "Volumen proyectado sin corregir"), this.variable("Display", "Variables", "Presión"), this.variable("Display", "Variables", "Temperatura"), this.variable("Display", "Variables", "Poder calorífico"), this.variable("Display", "Variables", "Tensión de batería"), this.variable("Display", "Variables", "Contador mecánico medidor"), this.variable("Display", "Variables", "Fecha"), this.variable("Display", "Variables", "Hora"), this.variable("Display", "Variables", "Factor de corrección total"), 
                this.variable("Display", "Variables", "Factor de presión"), this.variable("Display", "Variables", "Factor de temperatura"), this.variable("Display", "Variables", "Fpv2"), this.variable("Display", "Variables", "Presión Auxiliar"), this.variable("Display", "Variables", "Volumen corregido mes anterior"), this.variable("Display", "Variables", "Volumen sin corregir mes anterior")
             });
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(0x52, new FuncionHandler(this.manejador0x52));
        }

        /// <summary>
        /// Any existing 0x42 definition and handler is removed first, so this method leaves exactly
        /// one definition whether or not the base class registered one.
        /// </summary>
        protected override void agregarFuncionLeerConfiguraAlarmas()
        {
            this.quitarManejadorFuncion(0x42, new FuncionHandler(this.manejador0x42));
            this.quitarFuncion(0x42);
            Funcion func = this.crearFuncion(0x42, 0x44, new Variable[0]);
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(0x42, new FuncionHandler(this.manejador0x42));
        }

        protected override void agregarFuncionLeerCromatografia()
        {
            Funcion func = this.crearFuncion(5, 0x5e, new Variable[0]);
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(5, new FuncionHandler(this.manejador0x05));
        }

        /// <summary>
        /// The 22 components, SPRG last, follow the same order as the floats that manejador0x05
        /// decodes, so a change here needs the same change there.
        /// </summary>
        protected override void agregarFuncionEscribirCromatografia()
        {
            Funcion func = this.crearFuncion(4, 3, new Variable[] { 
                this.variable("Composición de gas", "Cromatografía", "Nitrógeno"), this.variable("Composición de gas", "Cromatografía", "CO2"), this.variable("Composición de gas", "Cromatografía", "H2S"), this.variable("Composición de gas", "Cromatografía", "H2O"), this.variable("Composición de gas", "Cromatografía", "He"), this.variable("Composición de gas", "Cromatografía", "Metano"), this.variable("Composición de gas", "Cromatografía", "Etano"), this.variable("Composición de gas", "Cromatografía", "Propano"), this.variable("Composición de gas", "Cromatografía", "IsoButano"), this.variable("Composición de gas", "Cromatografía", "n-Butano"), this.variable("Composición de gas", "Cromatografía", "IsoPentano"), this.variable("Composición de gas", "Cromatografía", "n-Pentano"), this.variable("Composición de gas", "Cromatografía", "Hexano"), this.variable("Composición de gas", "Cromatografía", "Heptano"), this.variable("Composición de gas", "Cromatografía", "Octano"), 
                this.variable("Composición de gas", "Cromatografía", "Nonano"), this.variable("Composición de gas", "Cromatografía", "Decano"), this.variable("Composición de gas", "Cromatografía", "O2"), this.variable("Composición de gas", "Cromatografía", "CO"), this.variable("Composición de gas", "Cromatografía", "H2"), this.variable("Composición de gas", "Cromatografía", "Ar"), this.variable("Composición de gas", "Cromatografía", "SPRG")
             });
            this.agregarFuncion(func);
            this.agregarManejadorFuncion(4, new FuncionHandler(this.manejador0x04));
        }

        /// <summary>
        /// The base-condition group is read with function 3 and written with function 2.
        /// asignarDescargaEnviarAGrupos gives the same pair to the Fpv and unit groups.
        /// </summary>
        protected override void asignarDescargaEnvioGrupoCondicionBase()
        {
            Grupo gr = this.grupo("Cálculo y Sistema", "Condiciones Base");
            gr.FuncionLectura = 3;
            gr.FuncionEscritura = 2;
        }

        protected override void asignarDescargaEnviarAGrupos()
        {
            base.asignarDescargaEnviarAGrupos();
            Grupo gr = this.grupo("Cálculo y Sistema", "Calculo Fpv");
            gr.FuncionLectura = 3;
            gr.FuncionEscritura = 2;
            Grupo gr2 = this.grupo("Cálculo y Sistema", "Sistema Unidades");
            gr2.FuncionLectura = 3;
            gr2.FuncionEscritura = 2;
        }

        /// <summary>
        /// Turns the alarm codes of the event log into text. 20–27 are low states, 30–38 return to
        /// normal, and 40–48 are high states, with no text for 46. Codes outside the switch give
        /// "Alarma desconocida: " followed by the number.
        /// </summary>
        protected string traducirAlarma(byte numero)
        {
            string str = "";
            switch (numero)
            {
                case 20:
                    {
                        str = "Presión baja";
                        break;
                    }
                case 21:
                    {
                        str = "Temperatura baja";
                        break;
                    }
                case 22:
                    {
                        str = "Caudal instantáneo corregido bajo";
                        break;
                    }
                case 23:
                    {
                        str = "Caudal instantáneo sin corregir bajo";
                        break;
                    }
                case 0x18:
                    {
                        str = "Volumen diario bajo";
                        break;
                    }
                case 0x19:
                    {
                        str = "Volumen horario bajo";
                        break;
                    }
                case 0x1a:
                    {
                        str = "Batería Baja";
                        break;
                    }
                case 0x1b:
                    {
                        str = "Presión auxiliar baja";
                        break;
                    }
                case 30:
                    {
                        str = "Presión normal";
                        break;
                    }
                case 0x1f:
                    {
                        str = "Temperatura normal";
                        break;
                    }
                case 0x20:
                    {
                        str = "Caudal instantáneo corregido normal";
                        break;
                    }
                case 0x21:
                    {
                        str = "Caudal instantáneo sin corregir normal";
                        break;
                    }
                case 0x22:
                    {
                        str = "Volumen diario normal";
                        break;
                    }
                case 0x23:
                    {
                        str = "Volumen horario normal";
                        break;
                    }
                case 0x24:
                    {
                        str = "Batería normal";
                        break;
                    }
                case 0x25:
                    {
                        str = "Presión auxiliar normal";
                        break;
                    }
                case 0x26:
                    {
                        str = "Entrada DI normal";
                        break;
                    }
                case 40:
                    {
                        str = "Presión alta";
                        break;
                    }
                case 0x29:
                    {
                        str = "Temperatura alta";
                        break;
                    }
                case 0x2a:
                    {
                        str = "Caudal instantáneo corregido alta";
                        break;
                    }
                case 0x2b:
                    {
                        str = "Caudal instantáneo sin corregir alta";
                        break;
                    }
                case 0x2c:
                    {
                        str = "Volumen diario alta";
                        break;
                    }
                case 0x2d:
                    {
                        str = "Volumen horario alta";
                        break;
                    }
                case 0x2f:
                    {
                        str = "Presión auxiliar alta";
                        break;
                    }
                case 0x30:
                    {
                        str = "Entrada DI en Alarma";
                        break;
                    }
            }
            // The empty string marks a code that the switch did not match, because no case above
            // assigns an empty text.
            if (str.Equals(""))
            {
                str = "Alarma desconocida: " + numero.ToString();
            }
            return str;
        }

        /// <summary>
        /// Copies the raw totals (boxed UInt32 from manejador0x06) and their unit labels into the
        /// report variables. A total that has never been read passes a null value to the report.
        /// </summary>
        protected override void confeccionarTotalizados(Reporte r)
        {
            VariableSimple simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. corregido");
            r.cambiarValorVariable("tot_corregido", simple.Dato);
            r.cambiarValorVariable("tot_corregido_u", simple.Unidad);
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. s/corregir");
            r.cambiarValorVariable("tot_scorregido", simple.Dato);
            r.cambiarValorVariable("tot_scorregido_u", simple.Unidad);
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. corregido mes actual");
            r.cambiarValorVariable("tot_corregido_mes_actual", simple.Dato);
            r.cambiarValorVariable("tot_corregido_mes_actual_u", simple.Unidad);
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. s/corregir mes actual");
            r.cambiarValorVariable("tot_scorregir_mes_actual", simple.Dato);
            r.cambiarValorVariable("tot_scorregir_mes_actual_u", simple.Unidad);
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. corregido mes anterior");
            r.cambiarValorVariable("tot_corregido_mes_anterior", simple.Dato);
            r.cambiarValorVariable("tot_corregido_mes_anterior_u", simple.Unidad);
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. s/corregir mes anterior");
            r.cambiarValorVariable("tot_scorregir_mes_anterior", simple.Dato);
            r.cambiarValorVariable("tot_scorregir_mes_anterior_u", simple.Unidad);
        }

        /// <summary>
        /// Turns a state byte into text for the alarm configuration. 1–11 describe sensor and
        /// communication states, and the higher codes use the same low/normal/high ranges as
        /// traducirAlarma, written without accents. Any other value gives "Inválido".
        /// </summary>
        protected override string estadoVariableAlarma(byte p)
        {
            string str = "";
            switch (p)
            {
                case 1:
                    {
                        str = "Sensor de presion desconectado";
                        break;
                    }
                case 2:
                    {
                        str = "Sensor de presion conectado";
                        break;
                    }
                case 3:
                    {
                        str = "Sensor de presion fuera de rango";
                        break;
                    }
                case 4:
                    {
                        str = "Sensor de presion diferencial desconectado";
                        break;
                    }
                case 5:
                    {
                        str = "Sensor de presion diferencial conectado";
                        break;
                    }
                case 6:
                    {
                        str = "Sensor de presion diferencial fuera de rango";
                        break;
                    }
                case 7:
                    {
                        str = "Sensor de temperatura desconectado";
                        break;
                    }
                case 8:
                    {
                        str = "Sensor de temperatura conectado";
                        break;
                    }
                case 9:
                    {
                        str = "Sensor de temperatura fuera de rango";
                        break;
                    }
                case 10:
                    {
                        str = "Falla comunicación con cromatografo";
                        break;
                    }
                case 11:
                    {
                        str = "Comunicación con cromatografo normal";
                        break;
                    }
                case 20:
                    {
                        str = "Presion baja";
                        break;
                    }
                case 0x15:
                    {
                        str = "Temperatura baja";
                        break;
                    }
                case 0x16:
                    {
                        str = "Caudal instantaneo corregido bajo";
                        break;
                    }
                case 0x17:
                    {
                        str = "Caudal instantaneo sin corregir bajo";
                        break;
                    }
                case 0x18:
                    {
                        str = "Volumen diario bajo";
                        break;
                    }
                case 0x19:
                    {
                        str = "Volumen horario bajo";
                        break;
                    }
                case 0x1a:
                    {
                        str = "Bateria Baja";
                        break;
                    }
                case 0x1b:
                    {
                        str = "Presión auxiliar baja";
                        break;
                    }
                case 30:
                    {
                        str = "Presion normal";
                        break;
                    }
                case 0x1f:
                    {
                        str = "Temperatura normal";
                        break;
                    }
                case 0x20:
                    {
                        str = "Caudal instantaneo corregido normal";
                        break;
                    }
                case 0x21:
                    {
                        str = "Caudal instantaneo sin corregir normal";
                        break;
                    }
                case 0x22:
                    {
                        str = "Volumen diario normal";
                        break;
                    }
                case 0x23:
                    {
                        str = "Volumen horario normal";
                        break;
                    }
                case 0x25:
                    {
                        str = "Presión auxiliar normal";
                        break;
                    }
                case 0x26:
                    {
                        str = "Entrada DI normal";
                        break;
                    }
                case 40:
                    {
                        str = "Presion alta";
                        break;
                    }
                case 0x29:
                    {
                        str = "Temperatura alta";
                        break;
                    }
                case 0x2a:
                    {
                        str = "Caudal instantaneo corregido alto";
                        break;
                    }
                case 0x2b:
                    {
                        str = "Caudal instantaneo sin corregir alto";
                        break;
                    }
                case 0x2c:
                    {
                        str = "Volumen diario alto";
                        break;
                    }
                case 0x2d:
                    {
                        str = "Volumen horario alto";
                        break;
                    }
                case 0x2f:
                    {
                        str = "Presión auxiliar alta";
                        break;
                    }
                case 0x30:
                    {
                        str = "Entrada DI en alarma";
                        break;
                    }
            }
            if (str.Equals(""))
            {
                str = "Inválido";
            }
            return str;
        }

        /// <summary>
        /// Each call creates a new audit report from the stored template and remembers it in
        /// rpAudit. The alarm and event lists are emptied first, so the report only contains
        /// entries decoded afterwards, such as those manejador0x2C adds.
        /// </summary>
        public override Reporte reporteAuditable()
        {
            this.auditAlarmas.BorrarTodasEntradas();
            this.auditEventos.BorrarTodasEntradas();
            Reporte r = new Reporte(Correctoras.Properties.Resources.UCV_reporteAuditableUCV117Ver2);
            r.OnComienzo += new ReporteComienzo(this.reporteAuditComienzo);
            r.OnError += new ReporteError(this.reporteAuditError);
            r.OnFinal += new ReporteFin(this.reporteAuditFin);
            r.OnNuevaLinea += new ReporteNuevaLinea(this.reporteConfigNuevaLinea);
            this.rpAudit = r;
            return r;
        }

        /// <summary>
        /// After the base section, this adds the Fpv method and the three unit choices as their
        /// labels, through interpretar on the current raw codes.
        /// </summary>
        protected override void confeccionarPrimeraSeccion(Reporte r)
        {
            base.confeccionarPrimeraSeccion(r);
            r.cambiarValorVariable("metodo_calculo", this.varMetodoDeCalculoFpv.interpretar(this.varMetodoDeCalculoFpv.Dato));
            r.cambiarValorVariable("unidad_presion", this.varUnidadDePresion.interpretar(this.varUnidadDePresion.Dato));
            r.cambiarValorVariable("unidad_temperatura", this.varUnidadDeTemperatura.interpretar(this.varUnidadDeTemperatura.Dato));
            r.cambiarValorVariable("unidad_volumen", this.varUnidadDeVolumen.interpretar(this.varUnidadDeVolumen.Dato));
        }

        /// <summary>
        /// Each display flag is sent to the report as its "Si"/"No" label, not as the raw byte. The
        /// report keys use their own short names, for example "dp_contador_turbina" for the
        /// mechanical counter.
        /// </summary>
        protected override void confeccionarVariableDisplay(Reporte r)
        {
            VariableSimple simple = (VariableSimple)this.variable("Display", "Variables", "Caudal instantáneo corregido");
            r.cambiarValorVariable("dp_caudal_inst_corregido", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Caudal instantáneo sin corregir");
            r.cambiarValorVariable("dp_caudal_inst_scorregir", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen diario corregido");
            r.cambiarValorVariable("dp_caudal_diario_corregir", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen diario sin corregir");
            r.cambiarValorVariable("dp_caudal_diario_scorregir", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen ayer corregido");
            r.cambiarValorVariable("dp_vayer_corregido", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen ayer sin corregir");
            r.cambiarValorVariable("dp_vayer_scorregido", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen totalizado corregido");
            r.cambiarValorVariable("dp_vtotalizado_corregido", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen totalizado sin corregir");
            r.cambiarValorVariable("dp_vtotalizado_scorregido", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen corregido mes actual");
            r.cambiarValorVariable("dp_vcorregido_mes_actual", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen sin corregir mes actual");
            r.cambiarValorVariable("dp_vscorregir_mes_actual", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen corregido mes anterior");
            r.cambiarValorVariable("dp_vcorregido_mes_anterior", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen sin corregir mes anterior");
            r.cambiarValorVariable("dp_vscorregir_mes_anterior", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen proyectado corregido");
            r.cambiarValorVariable("dp_vproyectado_corregido", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen proyectado sin corregir");
            r.cambiarValorVariable("dp_vproyectado_scorregido", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Presión");
            r.cambiarValorVariable("dp_presion", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Temperatura");
            r.cambiarValorVariable("dp_temperatura", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Poder calorífico");
            r.cambiarValorVariable("dp_poder_calorifico", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Tensión de batería");
            r.cambiarValorVariable("dp_tension_bateria", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Contador mecánico medidor");
            r.cambiarValorVariable("dp_contador_turbina", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Fecha");
            r.cambiarValorVariable("dp_fecha", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Hora");
            r.cambiarValorVariable("dp_hora", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Factor de corrección total");
            r.cambiarValorVariable("dp_fcorrecion", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Factor de presión");
            r.cambiarValorVariable("dp_fpresion", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Factor de temperatura");
            r.cambiarValorVariable("dp_ftemp", simple.interpretar(simple.Dato));
            simple = (VariableSimple)this.variable("Display", "Variables", "Fpv2");
            r.cambiarValorVariable("dp_fpv2", simple.interpretar(simple.Dato));
            simple = this.variableSimple("Display", "Variables", "Presión Auxiliar");
            r.cambiarValorVariable("dp_pa", simple.interpretar(simple.Dato));
        }

        /// <summary>
        /// For each of the eight alarm magnitudes, this writes the name padded to 15 characters,
        /// the minimum and maximum as 8-wide numbers with 2 decimals, the state padded to 37
        /// characters (0x25), and the unit.
        /// </summary>
        protected override void confeccionarAlarmas(Reporte r)
        {
            ConfiguracionAlarma alarma = (ConfiguracionAlarma)this.variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas");
            r.cambiarValorVariable("confa_mag1", Utilidades.fixedLength(alarma.Magnitud(MagnitudAlarma.Presion), 15));
            r.cambiarValorVariable("confa_mag1_min", string.Format("{0,8:0.00}", alarma.Minimo(MagnitudAlarma.Presion)));
            r.cambiarValorVariable("confa_mag1_max", string.Format("{0,8:0.00}", alarma.Maximo(MagnitudAlarma.Presion)));
            r.cambiarValorVariable("confa_mag1_estado", Utilidades.fixedLength(alarma.Estado(MagnitudAlarma.Presion), 0x25));
            r.cambiarValorVariable("confa_mag1_u", alarma.ObtenerUnidad(MagnitudAlarma.Presion));
            r.cambiarValorVariable("confa_mag2", Utilidades.fixedLength(alarma.Magnitud(MagnitudAlarma.Temperatura), 15));
            r.cambiarValorVariable("confa_mag2_min", string.Format("{0,8:0.00}", alarma.Minimo(MagnitudAlarma.Temperatura)));
            r.cambiarValorVariable("confa_mag2_max", string.Format("{0,8:0.00}", alarma.Maximo(MagnitudAlarma.Temperatura)));
            r.cambiarValorVariable("confa_mag2_estado", Utilidades.fixedLength(alarma.Estado(MagnitudAlarma.Temperatura), 0x25));
            r.cambiarValorVariable("confa_mag2_u", alarma.ObtenerUnidad(MagnitudAlarma.Temperatura));
            r.cambiarValorVariable("confa_mag3", Utilidades.fixedLength(alarma.Magnitud(MagnitudAlarma.Qstd), 15));
            r.cambiarValorVariable("confa_mag3_min", string.Format("{0,8:0.00}", alarma.Minimo(MagnitudAlarma.Qstd)));
            r.cambiarValorVariable("confa_mag3_max", string.Format("{0,8:0.00}", alarma.Maximo(MagnitudAlarma.Qstd)));
            r.cambiarValorVariable("confa_mag3_estado", Utilidades.fixedLength(alarma.Estado(MagnitudAlarma.Qstd), 0x25));
            r.cambiarValorVariable("confa_mag3_u", alarma.ObtenerUnidad(MagnitudAlarma.Qstd));
            r.cambiarValorVariable("confa_mag4", Utilidades.fixedLength(alarma.Magnitud(MagnitudAlarma.Qact), 15));
            r.cambiarValorVariable("confa_mag4_min", string.Format("{0,8:0.00}", alarma.Minimo(MagnitudAlarma.Qact)));
            r.cambiarValorVariable("confa_mag4_max", string.Format("{0,8:0.00}", alarma.Maximo(MagnitudAlarma.Qact)));
            r.cambiarValorVariable("confa_mag4_estado", Utilidades.fixedLength(alarma.Estado(MagnitudAlarma.Qact), 0x25));
            r.cambiarValorVariable("confa_mag4_u", alarma.ObtenerUnidad(MagnitudAlarma.Qact));
            r.cambiarValorVariable("confa_mag5", Utilidades.fixedLength(alarma.Magnitud(MagnitudAlarma.VolDiario), 15));
            r.cambiarValorVariable("confa_mag5_min", string.Format("{0,8:0.00}", alarma.Minimo(MagnitudAlarma.VolDiario)));
            r.cambiarValorVariable("confa_mag5_max", string.Format("{0,8:0.00}", alarma.Maximo(MagnitudAlarma.VolDiario)));
            r.cambiarValorVariable("confa_mag5_estado", Utilidades.fixedLength(alarma.Estado(MagnitudAlarma.VolDiario), 0x25));
            r.cambiarValorVariable("confa_mag5_u", alarma.ObtenerUnidad(MagnitudAlarma.VolDiario));
            r.cambiarValorVariable("confa_mag6", Utilidades.fixedLength(alarma.Magnitud(MagnitudAlarma.VolHorario), 15));
            r.cambiarValorVariable("confa_mag6_min", string.Format("{0,8:0.00}", alarma.Minimo(MagnitudAlarma.VolHorario)));
            r.cambiarValorVariable("confa_mag6_max", string.Format("{0,8:0.00}", alarma.Maximo(MagnitudAlarma.VolHorario)));
            r.cambiarValorVariable("confa_mag6_estado", Utilidades.fixedLength(alarma.Estado(MagnitudAlarma.VolHorario), 0x25));
            r.cambiarValorVariable("confa_mag6_u", alarma.ObtenerUnidad(MagnitudAlarma.VolHorario));
            r.cambiarValorVariable("confa_mag7", Utilidades.fixedLength(alarma.Magnitud(MagnitudAlarma.PresAuxiliar), 15));
            r.cambiarValorVariable("confa_mag7_min", string.Format("{0,8:0.00}", alarma.Minimo(MagnitudAlarma.PresAuxiliar)));
            r.cambiarValorVariable("confa_mag7_max", string.Format("{0,8:0.00}", alarma.Maximo(MagnitudAlarma.PresAuxiliar)));
            r.cambiarValorVariable("confa_mag7_estado", Utilidades.fixedLength(alarma.Estado(MagnitudAlarma.PresAuxiliar), 0x25));
            r.cambiarValorVariable("confa_mag7_u", alarma.ObtenerUnidad(MagnitudAlarma.PresAuxiliar));
            r.cambiarValorVariable("confa_mag8", Utilidades.fixedLength(alarma.Magnitud(MagnitudAlarma.EntradaDI), 15));
            r.cambiarValorVariable("confa_mag8_min", string.Format("{0,8:0.00}", alarma.Minimo(MagnitudAlarma.EntradaDI)));
            r.cambiarValorVariable("confa_mag8_max", string.Format("{0,8:0.00}", alarma.Maximo(MagnitudAlarma.EntradaDI)));
            r.cambiarValorVariable("confa_mag8_estado", Utilidades.fixedLength(alarma.Estado(MagnitudAlarma.EntradaDI), 0x25));
            r.cambiarValorVariable("confa_mag8_u", alarma.ObtenerUnidad(MagnitudAlarma.EntradaDI));
        }

        /// <summary>
        /// Handles the reply to the configuration write. Whatever the reply, it then runs a set of
        /// reads so the local values come back from the device.
        /// </summary>
        protected override bool manejador0x02(byte f, byte[] respuesta, Correctora c)
        {
            bool flag = true;
            // Any byte other than 6 at index 1 counts as a failure. The variables then keep their
            // local values, and the reads below overwrite them.
            if (respuesta[1] != 6)
            {
                flag = false;
            }
            else
            {
                // The order matters: editing rights follow the newly written Fpv method, the unit
                // variables are synchronised, and configUnidades runs last so the labels use the
                // values just confirmed.
                this.bloquearEdicionVariablesCroma();
                this.syncFuncParams(f);
                this.varUnidadDePresion.sincronizar();
                this.varUnidadDeTemperatura.sincronizar();
                this.varUnidadDeVolumen.sincronizar();
                this.configUnidades();
            }
            // These reads run even after a failed write. The result of the method still only
            // reflects the check on respuesta[1].
            this.ejecutarFuncion(3, TipoValidTrama.LRC);
            this.leerCeroSpanPressAux(TipoValidTrama.LRC);
            this.ejecutarFuncion(6, TipoValidTrama.LRC);
            this.ejecutarFuncion(0x11, TipoValidTrama.LRC);
            this.ejecutarFuncion(0x13, TipoValidTrama.LRC);
            this.ejecutarFuncion(0x42, TipoValidTrama.LRC);
            this.ejecutarFuncion(0x30, TipoValidTrama.LRC);
            this.ejecutarFuncion(0x31, TipoValidTrama.LRC);
            return flag;
        }

        /// <summary>
        /// Applies the current unit choices everywhere: every variable of every group gets the
        /// three unit labels, then the unit objects for temperature, pressure, volume, factor and
        /// flow are rebuilt and passed to the historics, calibration and alarm lists.
        /// </summary>
        protected void configUnidades()
        {
            foreach (Facilidad facilidad in base.Facilidades)
            {
                Grupo[] grupos = facilidad.Grupos.ToArray();
                for (int i = 0; i < grupos.Length; i++)
                {
                    foreach (Variable variable in grupos[i].Variables)
                    {
                        // The three labels are recomputed for each variable, although they stay
                        // the same during the whole loop.
                        string cadenaUnidadTemperatura = this.varUnidadDeTemperatura.interpretar(this.varUnidadDeTemperatura.Dato);
                        string cadenaUnidadPresion = this.varUnidadDePresion.interpretar(this.varUnidadDePresion.Dato);
                        string cadenaUnidadVolumen = this.varUnidadDeVolumen.interpretar(this.varUnidadDeVolumen.Dato);
                        variable.cambiarUnidades(cadenaUnidadTemperatura, cadenaUnidadPresion, cadenaUnidadVolumen);
                    }
                }
            }
            this.unidadTempActual = FabricaUnidades.ObtenerUnidadTemperatura((byte) this.varUnidadDeTemperatura.Dato);
            this.unidadPresionActual = FabricaUnidades.ObtenerUnidadPresion((byte) this.varUnidadDePresion.Dato);
            this.unidadVolumenActual = FabricaUnidades.ObtenerUnidadVolumen((byte) this.varUnidadDeVolumen.Dato);
            // The factor unit is derived from the volume code, since the meter factor is given per
            // volume unit.
            this.unidadFactorActual = FabricaUnidades.ObtenerUnidadFactor((byte) this.varUnidadDeVolumen.Dato);
            // Flow becomes the chosen volume unit per hour, for example m³/h or pie³/h.
            this.unidadCaudalActual = new UnidadCociente(this.unidadVolumenActual, new Horas());
            this.reasignarUnidadesBase();
            // The historic lists are emptied after the change of units, so entries with the old
            // units have to be downloaded again.
            this.HistoricoDiarios.BorrarTodasEntradas();
            this.HistoricoHorarios.BorrarTodasEntradas();
        }

        /// <summary>
        /// The historic arrays have 16 columns: column 4 and column 15 use pressure, column 5
        /// temperature, and columns 6–9 volume; all others have no unit. The calibration tables
        /// have 4 columns, and only the last one has a unit.
        /// </summary>
        protected void reasignarUnidadesBase()
        {
            this.KFactor.ReasignarUnidadActual(this.unidadFactorActual);
            Unidad[] unidadesHistoricos = new Unidad[] { new NoUnidad(), new NoUnidad(), new NoUnidad(), new NoUnidad(), this.unidadPresionActual, this.unidadTempActual, this.unidadVolumenActual, this.unidadVolumenActual, this.unidadVolumenActual, this.unidadVolumenActual, new NoUnidad(), new NoUnidad(), new NoUnidad(), new NoUnidad(), new NoUnidad(), this.unidadPresionActual };
            this.HistoricoDiarios.ReasignarUnidadActual(unidadesHistoricos);
            this.HistoricoHorarios.ReasignarUnidadActual(unidadesHistoricos);
            Unidad[] unidadesCalibTemp = new Unidad[] { new NoUnidad(), new NoUnidad(), new NoUnidad(), this.unidadTempActual };
            Unidad[] unidadesCalibPres = new Unidad[] { new NoUnidad(), new NoUnidad(), new NoUnidad(), this.unidadPresionActual };
            this.CalibracionTemperatura.ReasignarUnidadActual(unidadesCalibTemp);
            this.CalibracionPresion.ReasignarUnidadActual(unidadesCalibPres);
            Unidad[] unidadesAlarmas = new Unidad[] { this.unidadTempBase, this.unidadTempActual, this.unidadPresionBase, this.unidadPresionActual, this.unidadVolumenBase, this.unidadVolumenActual, this.unidadCaudalBase, this.unidadCaudalActual };
            this.ConfiguracionAlarma.ReasignarUnidadActual(unidadesAlarmas);
        }

        /// <summary>
        /// primeraLectura is checked before decoding, since the Presión Base value is null only
        /// until the first successful read.
        /// </summary>
        protected override bool manejador0x03(byte f, byte[] respuesta, Correctora c)
        {
            bool primeraLectura = ((VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Base")).Dato == null;
            this.sincronizarDatos(respuesta);
            if (primeraLectura)
            {
                // On the first read the same fields are stored a second time, after configUnidades
                // has set the units inside sincronizarDatos.
                this.resincronizarConUnidades(respuesta);
            }
            // Editing rights are set again after each read, because the Fpv method may have
            // changed on the device.
            this.bloquearEdicionVariablesCroma();
            return true;
        }

        /// <summary>
        /// Uses the same byte layout as the first part of sincronizarDatos, up to the Fpv method,
        /// and leaves out the SistemaUnidades byte.
        /// </summary>
        private void resincronizarConUnidades(byte[] respuesta)
        {
            int index = 0;
            VariableSimple simple = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Base");
            index++;
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Temperatura Base");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Factor Medidor");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Contraseña");
            simple.Dato = Encoding.ASCII.GetString(respuesta, index, 8);
            simple.sincronizar();
            index += 8;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "ID", "Identificación");
            simple.Dato = Encoding.ASCII.GetString(respuesta, index, 0x17) + " ";
            simple.Dato = ((string)simple.Dato).Replace('\0', ' ');
            simple.sincronizar();
            index += 0x18;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            this.MetodoCalculoFpv = respuesta[index];
            this.varMetodoDeCalculoFpv.sincronizar();
        }

        /// <summary>
        /// Reply layout: byte 0 is skipped; floats at 1, 5, 9, 13 and 17; 8 ASCII password bytes at
        /// 21; 23 ID bytes at 29; the firmware float at 53 and the atmospheric float at 57; then
        /// pulse input at 61, Fpv method at 62 and SistemaUnidades at 63.
        /// </summary>
        private void sincronizarDatos(byte[] respuesta)
        {
            int index = 0;
            VariableSimple simple = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Base");
            index++;
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Temperatura Base");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Factor Medidor");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Contraseña");
            simple.Dato = Encoding.ASCII.GetString(respuesta, index, 8);
            simple.sincronizar();
            index += 8;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "ID", "Identificación");
            // The 23 ID bytes get a trailing space and NULs become spaces, so the ID is always 24
            // characters long.
            simple.Dato = Encoding.ASCII.GetString(respuesta, index, 0x17) + " ";
            simple.Dato = ((string)simple.Dato).Replace('\0', ' ');
            simple.sincronizar();
            // Moving 24 bytes forward after reading 23 leaves byte 52 unread.
            index += 0x18;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Versión Firmware", "Versión Firmware");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica");
            simple.Dato = BitConverter.ToSingle(respuesta, index);
            simple.sincronizar();
            index += 4;
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            // Assigning through the property sends the byte through the enum check, so an unknown
            // method code is stored as 0xFF.
            this.MetodoCalculoFpv = respuesta[index];
            this.varMetodoDeCalculoFpv.sincronizar();
            index++;
            // Example: the byte 0x51 gives pressure 0x51 & 3 = 1 (psi), temperature 0x51 & 0xC0 =
            // 0x40 (ºF) and volume 0x51 & 0x30 = 0x10 (pie³). Each setter also rewrites its own
            // bits in SistemaUnidades.
            simple = (VariableSimple)this.variable("Cálculo y Sistema", "Interna", "SistemaUnidades");
            simple.Dato = respuesta[index];
            this.UnidadesDePresion = (byte)simple.Dato;
            this.varUnidadDePresion.sincronizar();
            this.UnidadesDeTemperatura = (byte)simple.Dato;
            this.varUnidadDeTemperatura.sincronizar();
            this.UnidadesDeVolumen = (byte)simple.Dato;
            this.varUnidadDeVolumen.sincronizar();
            // The units must be in place before configUnidades runs, since it reads the three unit
            // variables again.
            this.configUnidades();
        }

        /// <summary>
        /// With AGA8, every component is editable except SPRG. With NX19, only CO2, Nitrógeno and
        /// SPRG are editable. Example: with NX19, Metano is locked and SPRG can be edited.
        /// </summary>
        protected virtual void bloquearEdicionVariablesCroma()
        {
            VariableSimple simple = this.variableSimple("Composición de gas", "Cromatografía", "CO2");
            VariableSimple simple2 = this.variableSimple("Composición de gas", "Cromatografía", "Nitrógeno");
            VariableSimple simple3 = this.variableSimple("Composición de gas", "Cromatografía", "SPRG");
            TipoMetodoCalculo nX19 = (TipoMetodoCalculo) this.MetodoCalculoFpv;
            foreach (Variable simple4 in this.cromatografia().Variables)
            {
                // Each component first gets the AGA8 rule. The two checks below then correct SPRG
                // and the NX19 exceptions for the same variable.
                simple4.Editable = nX19 == TipoMetodoCalculo.AGA8;
                if (simple4.Equals(simple3))
                {
                    simple3.Editable = !(nX19 == TipoMetodoCalculo.AGA8);
                }
                if ((nX19 == TipoMetodoCalculo.NX19) && ((((simple4.Equals(simple) || simple4.Equals(simple2)) || simple4.Equals(simple3)) || simple4.Equals(simple3))))
                {
                    simple4.Editable = true;
                }
            }
        }

        /// <summary>
        /// Decodes 22 little-endian floats from index 1 up to index 88, in the same order as the
        /// write list of function 4, with SPRG last. A shorter reply makes BitConverter throw
        /// ArgumentException.
        /// </summary>
        protected override bool manejador0x05(byte f, byte[] respuesta, Correctora c)
        {
            int startIndex = 1;
            VariableSimple simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nitrógeno");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO2");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2S");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2O");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "He");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Metano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Etano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Propano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoButano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Butano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "IsoPentano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "n-Pentano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Hexano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Heptano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Octano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Nonano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Decano");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "O2");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "CO");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "H2");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Composición de gas", "Cromatografía", "Ar");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = this.variableSimple("Composición de gas", "Cromatografía", "SPRG");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            return true;
        }

        /// <summary>
        /// Decodes the live values as consecutive 4-byte fields from index 1. The last field ends
        /// at index 108, so the reply needs at least 109 bytes.
        /// </summary>
        protected override bool manejador0x06(byte f, byte[] respuesta, Correctora c)
        {
            int startIndex = 1;
            VariableSimple simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Presión");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Temperatura");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Caudal corregido");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Caudal sin corregir");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Fpv");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "HeatVal");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "SpGr");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Vol. corregido proyectado");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Acumulado Horario", "Vol. corregido acumulado");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Acumulado Horario", "Vol. s/corregir acumulado");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Tensión de Batería");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Acumulado Diario", "Vol. corregido acumulado");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Acumulado Diario", "Vol. s/corregir acumulado");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Acumulado Ayer", "Vol. corregido acumulado");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Acumulado Ayer", "Vol. s/corregir acumulado");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. corregido");
            // The four totals here, and the two previous-month totals further on, are unsigned
            // 32-bit integers rather than floats, so their Dato holds a boxed uint.
            simple.Dato = BitConverter.ToUInt32(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. s/corregir");
            simple.Dato = BitConverter.ToUInt32(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. corregido mes actual");
            simple.Dato = BitConverter.ToUInt32(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. s/corregir mes actual");
            simple.Dato = BitConverter.ToUInt32(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Vol. s/corregir proyectado");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Factor de corrección total");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Factor de presión");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Factor de temperatura");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            // The 4 bytes at index 93–96 are skipped; the auxiliary pressure comes next, at index
            // 97.
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Instantáneos", "Presión auxiliar");
            simple.Dato = BitConverter.ToSingle(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. corregido mes anterior");
            simple.Dato = BitConverter.ToUInt32(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            simple = (VariableSimple)this.variable("Actuales", "Totalizados", "Vol. s/corregir mes anterior");
            simple.Dato = BitConverter.ToUInt32(respuesta, startIndex);
            simple.sincronizar();
            startIndex += 4;
            return true;
        }

        /// <summary>
        /// Reads one byte per display flag from index 1 to 26, in the order of the 0x52 write list,
        /// so reading and writing use the same positions.
        /// </summary>
        protected override bool manejador0x51(byte f, byte[] respuesta, Correctora c)
        {
            int index = 1;
            VariableSimple simple = (VariableSimple)this.variable("Display", "Variables", "Caudal instantáneo corregido");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Caudal instantáneo sin corregir");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen diario corregido");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen diario sin corregir");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen ayer corregido");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen ayer sin corregir");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen totalizado corregido");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen totalizado sin corregir");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen corregido mes actual");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen sin corregir mes actual");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen proyectado corregido");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen proyectado sin corregir");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Presión");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Temperatura");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Poder calorífico");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Tensión de batería");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Contador mecánico medidor");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Fecha");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Hora");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Factor de corrección total");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Factor de presión");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Factor de temperatura");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Fpv2");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Presión Auxiliar");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen corregido mes anterior");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            simple = (VariableSimple)this.variable("Display", "Variables", "Volumen sin corregir mes anterior");
            simple.Dato = respuesta[index];
            simple.sincronizar();
            index++;
            return true;
        }

        /// <summary>
        /// Decodes one page of 12 alarm log entries, each 18 bytes long, starting at index 1, so
        /// the second entry starts at 19 and the page needs 217 bytes. Each entry goes to both the
        /// visible list and the audit list.
        /// </summary>
        protected override bool manejador0x2C(byte f, byte[] respuesta, Correctora c)
        {
            int startIndex = 1;
            int entradasPorPagina = 12;
            VariableLista lista = this.variableLista("Eventos y alarmas", "Alarmas", "Alarmas");
            // The page number comes from ultimaPaginaLeidaDeAlarmas, which has to be set before
            // this reply arrives.
            lista.PaginaActual = this.ultimaPaginaLeidaDeAlarmas;
            lista.BorrarTodasEntradas();
            for (int i = 0; i < entradasPorPagina; i++)
            {
                int inicioEntrada = startIndex;
                Object[] values = new object[lista.Columnas.Length];
                float fecha = BitConverter.ToSingle(respuesta, startIndex);
                startIndex += 4;
                // The second float is multiplied by 100 before it is validated and combined with
                // the date.
                float hora = BitConverter.ToSingle(respuesta, startIndex) * 100f;
                startIndex += 4;
                if (!Utilidades.esValidaFecha(fecha) || !Utilidades.esValidaTiempo(hora))
                {
                    // An invalid date or time leaves column 0 null instead of rejecting the entry,
                    // so the entry is still added.
                    values[0] = null;
                }
                else
                {
                    values[0] = Utilidades.convertirFechaHora2DateTime(fecha, hora);
                }
                // The 9 bytes after the time, at offsets 8–16, are skipped; the alarm code is at
                // offset 17.
                startIndex++;
                startIndex += 4;
                startIndex += 4;
                values[1] = this.traducirAlarma(respuesta[startIndex]);
                startIndex++;
                lista.AgregarEntrada(values);
                this.auditAlarmas.AgregarEntrada(values);
                // Moves to the next 18-byte entry. With the reads above, this adds 0, but it keeps
                // the stride fixed if the reads change.
                startIndex += 0x12 - (startIndex - inicioEntrada);
            }
            lista.sincronizar();
            return true;
        }

        /// <summary>
        /// The reply holds 7 minimum floats (index 1–28), 7 maximum floats (29–56), 8 state bytes
        /// (57–64), one byte for the digital input unit (65) and one byte for the output
        /// configuration (66). The eighth magnitude, EntradaDI, gets no limits from the device.
        /// </summary>
        protected override bool manejador0x42(byte f, byte[] respuesta, Correctora c)
        {
            int startIndex = 1;
            int num2 = 0;
            ConfiguracionAlarma alarma = (ConfiguracionAlarma) this.variableLista("Eventos y alarmas", "Configuración Alarmas", "Configuración Alarmas");
            alarma.BorrarTodasEntradas();
            List<Object[]> list = new List<Object[]>();
            num2 = 0;
            while (num2 < 8)
            {
                list.Add(new object[] { ((byte) 0), ((float) 0f), ((float) 0f), ((string) null) });
                num2++;
            }
            list[0][0] = MagnitudAlarma.Presion;
            list[1][0] = MagnitudAlarma.Temperatura;
            list[2][0] = MagnitudAlarma.Qstd;
            list[3][0] = MagnitudAlarma.Qact;
            list[4][0] = MagnitudAlarma.VolDiario;
            list[5][0] = MagnitudAlarma.VolHorario;
            list[6][0] = MagnitudAlarma.PresAuxiliar;
            list[7][0] = MagnitudAlarma.EntradaDI;
            // Only the first seven rows get a minimum. When the loop ends, num2 is 7, so the next
            // line sets the EntradaDI minimum to 0.
            for (num2 = 0; num2 < (list.Count - 1); num2++)
            {
                list[num2][1] = BitConverter.ToSingle(respuesta, startIndex);
                startIndex += 4;
            }
            list[num2][1] = 0f;
            for (num2 = 0; num2 < (list.Count - 1); num2++)
            {
                list[num2][2] = BitConverter.ToSingle(respuesta, startIndex);
                startIndex += 4;
            }
            list[num2][2] = 0f;
            // All eight rows get a state byte, including EntradaDI.
            for (num2 = 0; num2 < list.Count; num2++)
            {
                list[num2][3] = this.estadoVariableAlarma(respuesta[startIndex]);
                startIndex++;
            }
            byte p = respuesta[startIndex];
            startIndex++;
            byte b = respuesta[startIndex];
            for (num2 = 0; num2 < list.Count; num2++)
            {
                Object[] objArray = list[num2];
                // ValorConfigDO gets both the row index and the same configuration byte b for
                // every row.
                alarma.AgregarEntrada((MagnitudAlarma) objArray[0], (float) objArray[1], (float) objArray[2], ((string) objArray[3]), alarma.ValorConfigDO(num2, b));
            }
            // The unit of the digital input row is derived from byte p instead of the unit list.
            alarma.CambiarUnidad(MagnitudAlarma.EntradaDI, alarma.TraducirEntradaDIUnidad(p));
            alarma.sincronizar();
            return true;
        }

        /// <summary>
        /// Bytes 1–4 are day, month, year − 2000 and hour. Example: 15, 3, 24, 6 gives 15 March
        /// 2024 at 06:00.
        /// </summary>
        protected virtual bool manejador0x55(byte f, byte[] respuesta, Correctora c)
        {
            DateTime fechaUltimoDescargado = this.FechaEquipoContrato;
            try
            {
                // An impossible date or a reply that is too short throws inside the try. The empty
                // catch then keeps FechaEquipoContrato, today's device date at the contract hour.
                fechaUltimoDescargado = new DateTime((respuesta[3] + 0x7d0), respuesta[2], respuesta[1], respuesta[4], 0, 0);
            }
            catch
            {
            }
            this.FechaRegistroUltimoPunteroDiarioDescargado = fechaUltimoDescargado;
            return true;
        }

        /// <summary>
        /// Replies to the writes 0x56 and 0x58 are accepted without looking at their content.
        /// </summary>
        protected virtual bool manejador0x56(byte f, byte[] respuesta, Correctora c)
        {
            return true;
        }

        protected virtual bool manejador0x57(byte f, byte[] respuesta, Correctora c)
        {
            DateTime fechaUltimoDescargado = this.FechaEquipoContrato;
            try
            {
                fechaUltimoDescargado = new DateTime((respuesta[3] + 0x7d0), respuesta[2], respuesta[1], respuesta[4], 0, 0);
            }
            catch
            {
            }
            this.FechaRegistroUltimoPunteroHorarioDescargado = fechaUltimoDescargado;
            return true;
        }

        protected virtual bool manejador0x58(byte f, byte[] respuesta, Correctora c)
        {
            return true;
        }

        /// <summary>
        /// After the base handling, this reads the last recorded hourly and daily records. The
        /// dates of those records then anchor traducirHorario and traducirDiario.
        /// </summary>
        protected override bool manejador0x09(byte f, byte[] respuesta, Correctora c)
        {
            bool flag = base.manejador0x09(f, respuesta, c);
            this.leerRegHistHorarioUltimoGrabado();
            this.leerRegHistDiarioUltimoGrabado();
            return flag;
        }

        /// <summary>
        /// When the last entry read is the slot just below the daily pointer, its date, column 1,
        /// becomes the anchor for traducirDiario. If that date is null, the contract date is used
        /// instead.
        /// </summary>
        protected override bool manejador0x0A(byte f, byte[] respuesta, Correctora c)
        {
            bool flag = base.manejador0x0A(f, respuesta, c);
            if (this.esRegistroDiarioUltimoGrabado())
            {
                if (this.HistoricoDiarios.Items[this.HistoricoDiarios.Items.Count - 1].GetValue(1) == null)
                {
                    this.FechaRegistroUltimoPunteroDiarioGrabado = this.FechaEquipoContrato;
                }
                else
                {
                    this.FechaRegistroUltimoPunteroDiarioGrabado = (DateTime)this.HistoricoDiarios.Items[this.HistoricoDiarios.Items.Count - 1].GetValue(1);
                }
            }
            return flag;
        }

        /// <summary>
        /// Compares the index stored in column 0 of the last entry with pointer − 1. An empty list,
        /// a null or an unparsable value throws inside the try, and the method then returns false.
        /// </summary>
        protected virtual bool esRegistroDiarioUltimoGrabado()
        {
            try
            {
                int num = this.PunteroHistoricoDiario - 1;
                if (short.Parse(this.HistoricoDiarios.Items[this.HistoricoDiarios.Items.Count - 1].GetValue(0).ToString()) == num)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Hourly mirror of manejador0x0A. It sets FechaRegistroUltimoPunteroHorarioGrabado from
        /// the entry when it is the slot just below the hourly pointer.
        /// </summary>
        protected override bool manejador0x0B(byte f, byte[] respuesta, Correctora c)
        {
            bool flag = base.manejador0x0B(f, respuesta, c);
            if (this.esRegistroHorarioUltimoGrabado())
            {
                if (this.HistoricoHorarios.Items[this.HistoricoHorarios.Items.Count - 1].GetValue(1) == null)
                {
                    this.FechaRegistroUltimoPunteroHorarioGrabado = this.FechaEquipoContrato;
                }
                else
                {
                    this.FechaRegistroUltimoPunteroHorarioGrabado = (DateTime)this.HistoricoHorarios.Items[this.HistoricoHorarios.Items.Count - 1].GetValue(1);
                }
            }
            return flag;
        }

        private bool esRegistroHorarioUltimoGrabado()
        {
            try
            {
                int num = this.PunteroHistoricoHorario - 1;
                if (short.Parse(this.HistoricoHorarios.Items[this.HistoricoHorarios.Items.Count - 1].GetValue(0).ToString()) == num)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Today's device date at the contract hour, with minutes and seconds at zero. Example:
        /// device date 5 May and Hora de Contrato 6.0 give 5 May at 06:00.
        /// </summary>
        public DateTime FechaEquipoContrato
        {
            get
            {
                DateTime now = DateTime.Now;
                try
                {
                    // The float hour is truncated when cast to int, so 6.9 becomes 6. A null value
                    // or an hour outside 0–23 throws, and the getter then returns DateTime.Now,
                    // including its minutes.
                    now = new DateTime(this.FechaEquipo.Year, this.FechaEquipo.Month, this.FechaEquipo.Day, (int) ((float) this.HoraContrato.Dato), 0, 0);
                }
                catch
                {
                }
                return now;
            }
        }

        public DateTime FechaEquipo
        {
            get
            {
                return this.fechaHora();
            }
        }

        /// <summary>
        /// When no record date has been stored, the getter returns DateTime.Now. Slot calculations
        /// then count back from the current time instead of the device record.
        /// </summary>
        public DateTime FechaRegistroUltimoPunteroDiarioGrabado
        {
            get
            {
                VariableSimple simple = this.variableSimple("Históricos", "Internas", "UltimosDiarios_Puntero_FechaHora");
                if (simple.Dato != null)
                {
                    return (DateTime)simple.Dato;
                }
                return DateTime.Now;
            }
            set
            {
                this.variableSimple("Históricos", "Internas", "UltimosDiarios_Puntero_FechaHora").Dato = value;
            }
        }

        public DateTime FechaRegistroUltimoPunteroHorarioGrabado
        {
            get
            {
                VariableSimple simple = this.variableSimple("Históricos", "Internas", "UltimosHorarios_Puntero_FechaHora");
                if (simple.Dato != null)
                {
                    return (DateTime)simple.Dato;
                }
                return DateTime.Now;
            }
            set
            {
                this.variableSimple("Históricos", "Internas", "UltimosHorarios_Puntero_FechaHora").Dato = value;
            }
        }

        /// <summary>
        /// Unlike the recorded-slot dates, these getters have no fallback: unboxing a null Dato to
        /// DateTime throws.
        /// </summary>
        public DateTime FechaRegistroUltimoPunteroHorarioDescargado
        {
            get
            {
                return (DateTime)this.variableSimple("Históricos", "Interna", "Ultimo registro horario descargado").Dato;
            }
            set
            {
                this.variableSimple("Históricos", "Interna", "Ultimo registro horario descargado").Dato = value;
            }
        }

        public DateTime FechaRegistroUltimoPunteroDiarioDescargado
        {
            get
            {
                return (DateTime)this.variableSimple("Históricos", "Interna", "Ultimo registro diario descargado").Dato;
            }
            set
            {
                this.variableSimple("Históricos", "Interna", "Ultimo registro diario descargado").Dato = value;
            }
        }

        /// <summary>
        /// Both pointer getters unbox a short, so they throw until the pointer variables have been
        /// read from the device.
        /// </summary>
        public short PunteroHistoricoDiario
        {
            get
            {
                return (short)this.variableSimple("Históricos", "Punteros", "Puntero Diario").Dato;
            }
        }

        public short PunteroHistoricoHorario
        {
            get
            {
                return (short)this.variableSimple("Históricos", "Punteros", "Puntero Horario").Dato;
            }
        }

        private void recordarFechaHoraUltimoHistoricoDiario()
        {
            this.FechaRegistroUltimoPunteroDiarioDescargado = this.ultimaFechaHistoricoDiario();
        }

        /// <summary>
        /// Returns the date of the last entry that has a non-null date, or FechaEquipoContrato when
        /// no entry has one. Scanning further back only ends the loop early and never changes the
        /// result.
        /// </summary>
        private DateTime ultimaFechaHistoricoDiario()
        {
            DateTime ultimaFecha = this.FechaEquipoContrato;
            object fechaUltimaEntrada = null;
            for (int i = this.HistoricoDiarios.Items.Count - 1; i >= 0; i--)
            {
                if (this.HistoricoDiarios.Items[i].GetValue(1) != null)
                {
                    if (fechaUltimaEntrada == null)
                    {
                        fechaUltimaEntrada = (DateTime)this.HistoricoDiarios.Items[i].GetValue(1);
                        ultimaFecha = (DateTime)fechaUltimaEntrada;
                    }
                    else if (((DateTime)this.HistoricoDiarios.Items[i].GetValue(1)).CompareTo((DateTime)fechaUltimaEntrada) < 1)
                    {
                        // Setting i to 0 makes the i-- of the loop end the scan once an older or
                        // equal date has been found.
                        i = 0;
                        ultimaFecha = (DateTime)fechaUltimaEntrada;
                    }
                }
            }
            return ultimaFecha;
        }

        private DateTime ultimaFechaHistoricoHorario()
        {
            DateTime ultimaFecha = this.FechaEquipoContrato;
            object fechaUltimaEntrada = null;
            for (int i = this.HistoricoHorarios.Items.Count - 1; i >= 0; i--)
            {
                if (this.HistoricoHorarios.Items[i].GetValue(1) != null)
                {
                    if (fechaUltimaEntrada == null)
                    {
                        fechaUltimaEntrada = (DateTime)this.HistoricoHorarios.Items[i].GetValue(1);
                        ultimaFecha = (DateTime)fechaUltimaEntrada;
                    }
                    else if (((DateTime)this.HistoricoHorarios.Items[i].GetValue(1)).CompareTo((DateTime)fechaUltimaEntrada) < 1)
                    {
                        i = 0;
                        ultimaFecha = (DateTime)fechaUltimaEntrada;
                    }
                }
            }
            return ultimaFecha;
        }

        private void recordarFechaHoraUltimoHistoricoHorario()
        {
            this.FechaRegistroUltimoPunteroHorarioDescargado = this.ultimaFechaHistoricoHorario();
        }

        /// <summary>
        /// Sends the "Ultimo registro diario descargado" variable with the write timeout. The
        /// download sequence sends it too, as its final step 0x56.
        /// </summary>
        public void escribirUltimaFechaDescargada()
        {
            this.ejecutarFuncion(0x56, this.TimeOutEscritura, TipoValidTrama.LRC);
        }

        public void escribirUltimaHoraDescargada()
        {
            this.ejecutarFuncion(0x58, this.TimeOutEscritura, TipoValidTrama.LRC);
        }

        /// <summary>
        /// Reads the daily record for a given date: the date is turned into a slot, stored as the
        /// record index, and function 10 runs with the current frame validation.
        /// </summary>
        internal void leerRegHistDiarioCalculado(DateTime fecha)
        {
            VariableSimple simple = this.variableSimple("Históricos", "Internas", "Diarios_registro_ultimo");
            short num = (short)this.traducirDiario(fecha);
            simple.Dato = num;
            this.ejecutarFuncion(10, this.TipoValidacionTrama);
        }

        internal void leerRegHistHorarioCalculado(DateTime fecha)
        {
            VariableSimple simple = this.variableSimple("Históricos", "Internas", "Horarios_registro_ultimo");
            short num = (short)this.traducirHorario(fecha);
            simple.Dato = num;
            this.ejecutarFuncion(11, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Both callbacks ignore the function number they get, so the last downloaded date is
        /// recomputed after every function of the sequence they are attached to.
        /// </summary>
        internal void finFuncionHistoricosDiarios(byte f)
        {
            this.recordarFechaHoraUltimoHistoricoDiario();
        }

        internal void finFuncionHistoricosHorarios(byte f)
        {
            this.recordarFechaHoraUltimoHistoricoHorario();
        }

        /// <summary>
        /// Resends a fixed composition in a loop on a background thread and counts how many passed
        /// the pre-send check. Iniciar and Detener control the thread, and the two events report
        /// errors and finished cycles.
        /// </summary>
        public class TestCromatografia
        {
            /// <summary>
            /// The minimum gap in seconds between two cycles. Since one cycle already waits about
            /// 70 seconds, the next one starts almost at once.
            /// </summary>
            private const int ESCRIBIR_INTERVALO = 2;
            private UCV_117_Ver02 ucv;
            private Thread thTest;
            private object objLock;
            private bool cancelar;

            public event EnvioTerminadoDelegate EnvioTerminado;

            public event ErrorEnvioDelegate ErrorEnvio;

            public TestCromatografia(UCV_117_Ver02 ucv)
            {
                this.ucv = ucv;
                this.objLock = new object();
                this.cancelar = false;
                this.ErroresEnvio = 0;
                this.EnviosValidos = 0;
            }

            private void Thread_DoWork()
            {
                // Starting 2000 seconds in the past makes the first cycle run without waiting.
                DateTime now = DateTime.Now.AddSeconds(-2000.0);
                while (!this.Cancelar)
                {
                    if ((DateTime.Now - now).TotalSeconds >= ESCRIBIR_INTERVALO)
                    {
                        this.EscribirCromatografia();
                        now = DateTime.Now;
                    }
                    // The 10 ms sleep keeps the loop from spinning while it waits for the gap or
                    // for cancellation.
                    Thread.Sleep(10);
                }
            }

            /// <summary>
            /// A second call while the thread exists does nothing. The counters are reset only when
            /// a new thread is started.
            /// </summary>
            public void Iniciar()
            {
                if (this.thTest == null)
                {
                    this.ErroresEnvio = 0;
                    this.EnviosValidos = 0;
                    this.Cancelar = false;
                    this.thTest = new Thread(new ThreadStart(this.Thread_DoWork)) {
                        IsBackground = true
                    };
                    this.thTest.Start();
                }
            }

            /// <summary>
            /// Join waits for the current cycle to finish, which can take over 70 seconds because
            /// of the sleeps in EscribirCromatografia.
            /// </summary>
            public void Detener()
            {
                this.Cancelar = true;
                if (this.thTest != null)
                {
                    this.thTest.Join();
                }
                this.thTest = null;
            }

            /// <summary>
            /// A cycle sets the fixed composition, checks it, writes it, waits 65 s (0xFDE8 ms),
            /// reads it back, waits 5 s (0x1388 ms) and checks it again. The events are raised on
            /// the worker thread.
            /// </summary>
            private void EscribirCromatografia()
            {
                // The fixed values add up to 100.000: Metano 95.032, Etano 2.546, Nitrógeno 1.442,
                // CO2 0.566, Propano 0.293 and 0.121 spread over the rest. SPRG is not set.
                Grupo gr = this.ucv.cromatografia();
                ((VariableSimple) gr.variable("Metano")).Dato = 95.032f;
                ((VariableSimple) gr.variable("Nitrógeno")).Dato = 1.442f;
                ((VariableSimple) gr.variable("CO2")).Dato = 0.566f;
                ((VariableSimple) gr.variable("Etano")).Dato = 2.546f;
                ((VariableSimple) gr.variable("Propano")).Dato = 0.293f;
                ((VariableSimple) gr.variable("H2O")).Dato = 0f;
                ((VariableSimple) gr.variable("H2S")).Dato = 0f;
                ((VariableSimple) gr.variable("H2")).Dato = 0f;
                ((VariableSimple) gr.variable("CO")).Dato = 0f;
                ((VariableSimple) gr.variable("O2")).Dato = 0.01f;
                ((VariableSimple) gr.variable("IsoButano")).Dato = 0.04f;
                ((VariableSimple) gr.variable("n-Butano")).Dato = 0.047f;
                ((VariableSimple) gr.variable("IsoPentano")).Dato = 0.009f;
                ((VariableSimple) gr.variable("n-Pentano")).Dato = 0.008f;
                ((VariableSimple) gr.variable("Hexano")).Dato = 0.004f;
                ((VariableSimple) gr.variable("Heptano")).Dato = 0.002f;
                ((VariableSimple) gr.variable("Octano")).Dato = 0.001f;
                ((VariableSimple) gr.variable("Nonano")).Dato = 0f;
                ((VariableSimple) gr.variable("Decano")).Dato = 0f;
                ((VariableSimple) gr.variable("He")).Dato = 0f;
                ((VariableSimple) gr.variable("Ar")).Dato = 0f;
                // A normalisation failure is only reported; it does not change the counters and
                // does not stop the write.
                if (!this.ucv.estaNormalizadaCroma(this.ucv.noNormalizado()) && (this.ErrorEnvio != null))
                {
                    this.ErrorEnvio("Cromatografía no normalizada.");
                }
                string errorMsg = "";
                // Only this first check changes the counters. The write below runs even when the
                // check fails.
                if (!this.ucv.puedeEscribirCromatografia(out errorMsg))
                {
                    this.ErroresEnvio++;
                    if (this.ErrorEnvio != null)
                    {
                        this.ErrorEnvio(errorMsg);
                    }
                }
                else
                {
                    this.EnviosValidos++;
                }
                Thread.Sleep(200);
                this.ucv.escribirCromatografia();
                Thread.Sleep(0xfde8);
                this.ucv.leerCromatografia(TipoValidTrama.LRC);
                Thread.Sleep(0x1388);
                // The second check runs on the values read back from the device and only raises
                // ErrorEnvio, without counting anything.
                if (!this.ucv.puedeEscribirCromatografia(out errorMsg) && (this.ErrorEnvio != null))
                {
                    this.ErrorEnvio("Verificación:\n" + errorMsg);
                }
                if (this.EnvioTerminado != null)
                {
                    this.EnvioTerminado();
                }
            }

            /// <summary>
            /// The lock makes each read or write of the flag go through one shared monitor, so
            /// Detener's change is seen by the worker thread.
            /// </summary>
            private bool Cancelar
            {
                get
                {
                    bool cancelar;
                    lock (this.objLock)
                    {
                        cancelar = this.cancelar;
                    }
                    return cancelar;
                }
                set
                {
                    lock (this.objLock)
                    {
                        this.cancelar = value;
                    }
                }
            }

            public int ErroresEnvio { get; private set; }

            public int EnviosValidos { get; private set; }

            /// <summary>
            /// The total is always the sum of the two counters, so it counts cycles that passed the
            /// first check.
            /// </summary>
            public int TotalEnvios
            {
                get
                {
                    return (this.ErroresEnvio + this.EnviosValidos);
                }
            }

            public delegate void EnvioTerminadoDelegate();

            public delegate void ErrorEnvioDelegate(string msg);
        }

        /// <summary>
        /// Values match the codes stored in the Fpv method variable. Anything else is turned into
        /// AGA8 by the MetodoCalculoFpv setter.
        /// </summary>
        public enum TipoMetodoCalculo
        {
            NX19 = 0,
            AGA8 = 0xff
        }

        /// <summary>
        /// The values are the raw bits 0–1 of SistemaUnidades, with the same codes as the labels in
        /// agregarCalculoSistema.
        /// </summary>
        public enum UnidadPresion
        {
            BAR = 0,
            KGCM2 = 2,
            KPA = 3,
            PSI = 1
        }

        /// <summary>
        /// The values already sit at bit 6 of SistemaUnidades, so the masked byte is compared with
        /// them directly.
        /// </summary>
        public enum UnidadTemperatura
        {
            C = 0,
            F = 0x40
        }

        /// <summary>
        /// The values already sit at bit 4 of SistemaUnidades; 0x10 selects pie³.
        /// </summary>
        public enum UnidadVolumen
        {
            Mtr3 = 0,
            Pie3 = 0x10
        }
    }
}
