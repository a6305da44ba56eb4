using System;
using System.Collections.Generic;
using System.IO.Ports;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelUCV.Calib;
using Correctoras.src.core.Unidades;

namespace Correctoras.src.core.ModelUCV
{
    /// <summary>
    /// UCV-117 firmware 1.05: agrega al 1.03 la presión auxiliar (congelado, curva de calibración,
    /// cero y span y lectura instantánea; funciones 0x18 a 0x1F) y la presión auxiliar en los históricos.
    /// </summary>
    public class UCV_117_Ver01 : UCV_117
    {
        /// <summary>
        /// Tamaño en bytes de un registro histórico: fecha, hora y 14 valores float (el último es la presión auxiliar).
        /// </summary>
        protected const int BytesRegistroHistorico = 64;

        /// <summary>
        /// Contructor de la corrector UCV-117 1.05.
        /// </summary>
        /// <param name="com">Número del puerto.</param>
        /// <param name="baudRate">Velocidad de transmisión de datos en el puerto.</param>
        /// <param name="dataBit">Bits de datos transmitido en el puerto.</param>
        /// <param name="parity">Paridad utilizada en el puerto.</param>
        /// <param name="stop">Bit de stop utilizado en el puerto.</param>
        /// <param name="trabajarSinConexion">Si es true indica que no se conectará con el puerto al momento de crear el objeto.</param>
        /// <param name="valTipo">Tipo de validación de trama utilizado por el objeto.</param>
        public UCV_117_Ver01(string com, int baudRate, int dataBit, Parity parity, StopBits stop, bool trabajarSinConexion, TipoValidTrama valTipo = TipoValidTrama.LRC)
            : base(com, baudRate, dataBit, parity, stop, trabajarSinConexion, valTipo)
        {
        }

        #region PRESION_AUXILIAR

        /// <summary>
        /// Calibración de la presión auxiliar.
        /// </summary>
        public Calibracion CalibracionPresionAux
        {
            get { return (Calibracion)this.variable("Presión Auxiliar", "Calib. Presión Auxiliar", "Calib. Presión Auxiliar"); }
        }

        /// <summary>
        /// Dato adc de la presión auxiliar.
        /// </summary>
        public UInt16 PresionAuxAD
        {
            get { return (UInt16)((VariableSimple)this.variable("Actuales", "Instant", "PresAux_Inst_AD")).Dato; }
        }

        /// <summary>
        /// Dato valor de la presión auxiliar.
        /// </summary>
        public float PresionAuxValor
        {
            get { return (float)((VariableSimple)this.variable("Actuales", "Instant", "PresAux_Inst_Valor")).Dato; }
        }

        /// <summary>
        /// Congelar la presión auxiliar.
        /// </summary>
        public virtual void congelarPresionAux()
        {
            this.ejecutarFuncion(0x18, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Descongelar la presión auxiliar.
        /// </summary>
        public virtual void descongelarPresionAux()
        {
            this.ejecutarFuncion(0x19, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Escribe la calibración de la presión auxiliar.
        /// </summary>
        public virtual void escribirCalibPresionAux()
        {
            this.ejecutarFuncion(0x1A, this.TimeOutEscritura, this.TipoValidacionTrama);
        }

        /// <summary>
        /// Lee la calibración de la presión auxiliar.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        protected virtual void leerCalibPressAux(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(0x1B, valTipo);
        }

        /// <summary>
        /// Lee el cero y span de la presión auxiliar.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        protected virtual void leerCeroSpanPressAux(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(0x1F, valTipo);
        }

        /// <summary>
        /// Lee el valor instantáneo (valor, ADC y estado de congelado) de la presión auxiliar.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public virtual void leerPresionAux(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.ejecutarFuncion(0x1C, valTipo);
        }

        /// <summary>
        /// Lee toda la configuración, incluida la presión auxiliar.
        /// </summary>
        /// <param name="valTipo">Tipo de validación de trama a utilizar para este mensaje.</param>
        public override void leerTodaConfiguracion(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            base.leerTodaConfiguracion(valTipo);
            this.leerPresionAux(valTipo);
            this.leerCeroSpanPressAux(valTipo);
            this.leerCalibPressAux(valTipo);
        }

        #endregion PRESION_AUXILIAR

        #region REPORTE

        /// <summary>
        /// Confecciona la calibración de presión y a continuación la de presión auxiliar.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected override void confeccionarCalbPress(Reporte r)
        {
            base.confeccionarCalbPress(r);
            this.confeccionarCalbPressAux(r);
        }

        /// <summary>
        /// Confecciona la sección de calibración de presión auxiliar del reporte configuración.
        /// </summary>
        /// <param name="r">Reporte.</param>
        protected virtual void confeccionarCalbPressAux(Reporte r)
        {
            Calibracion var = this.CalibracionPresionAux;
            r.imprimible("presion_auxiliar", true);
            for (int i = 0; i < var.Items.Count; i++)
            {
                String clave = "actual_pa_" + (i + 1).ToString();
                r.cambiarValorVariable(clave, String.Format("{0,5:0.00}", var.valor(i)));
                r.cambiarValorVariable(clave + "_u", var.unidad(i));
                r.cambiarValorVariable(clave + "_adc", String.Format("{0,5:0}", var.adc(i)));
            }
        }

        #endregion REPORTE

        #region AUXILIARES

        /// <summary>
        /// Agrega las variables del UCV-117 1.05.
        /// </summary>
        protected override void agregarVariables()
        {
            base.agregarVariables();
            this.agregarPresionAux();
            this.agregarSalidasAnalogicas();
        }

        /// <summary>
        /// Agrega los actuales instantáneos con la presión auxiliar.
        /// </summary>
        protected override void agregarActualesInstantaneos()
        {
            base.agregarActualesInstantaneos();
            base.agregarVarSimple("Actuales\\Instantáneos\\Presión auxiliar", false, "bar").Presicion = 2;
        }

        /// <summary>
        /// Agrega las variables de la presión auxiliar: cero y span, curva de calibración y valor instantáneo.
        /// </summary>
        protected virtual void agregarPresionAux()
        {
            base.agregarVarSimple("Presión Auxiliar\\Cero y span\\Cero", true, "bar").Presicion = 3;
            base.agregarVarSimple("Presión Auxiliar\\Cero y span\\Span", true, "bar").Presicion = 3;
            Grupo g = this.obtenerGrupo("Calib. Presión Auxiliar", this.obtenerFacilidad("Presión Auxiliar"));
            CalibPresion cal = new CalibPresion("Calib. Presión Auxiliar", g, this.unidadPresionBase, this.unidadPresionActual);
            cal.Editable = true;
            cal.AsignarUnidadBase(new Unidad[] { new NoUnidad(), new NoUnidad(), new NoUnidad(), new Bar() });
            this.agregarVariableInterna("Actuales\\Instant\\PresAux_Inst_Valor");
            this.agregarVariableInterna("Actuales\\Instant\\PresAux_Inst_AD");
        }

        /// <summary>
        /// Agrega las variables de la salida analógica. El UCV-117 1.05 no tiene salida analógica
        /// (no hay función que la lea o escriba); la agregan los modelos que la tienen.
        /// </summary>
        protected virtual void agregarSalidasAnalogicas()
        {
        }

        /// <summary>
        /// Agrega los históricos con la columna de presión auxiliar.
        /// </summary>
        protected override void agregarHistoricos()
        {
            this.agregarPunterosHistoricos();
            String[] campos = new String[] { "Registro", "Fecha y Hora", "Minutos de Flujo", "Pulsos/d", "Presión Promedio", "Temperatura Promedio", "Volúmen Corregido", "Volúmen Sin Corregir", "Volúmen Totalizado Corregido", "Volúmen Totalizado Sin Corregir", "Fact. corrección total", "Fact. corrección presión", "Fact. corrección temp.", "Factor Fpv2", "Tensión Bateria", "Presión auxiliar" };
            this.agregarVariableHistorico("Históricos\\Diarios\\Diarios", CantidadRegHistDiarios, campos);
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_ultimo");
            campos[3] = "Pulsos/h";
            this.agregarVariableHistorico("Históricos\\Horarios\\Horarios", CantidadRegHistHorarios, campos);
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_ultimo");
        }

        /// <summary>
        /// Toma una entrada histórico, con la presión auxiliar al final del registro.
        /// </summary>
        /// <param name="registro">Número de registro.</param>
        /// <param name="respuesta">Buffer.</param>
        /// <param name="offset">Offset en el buffer a partir del cual se toma.</param>
        /// <returns>La entrada de histórico Leída.</returns>
        protected override List<Object> tomarEntradaHistorico(int registro, Byte[] respuesta, ref int offset)
        {
            List<Object> item = base.tomarEntradaHistorico(registro, respuesta, ref offset);
            item.Add(BitConverter.ToSingle(respuesta, offset).ToString("0.00"));
            offset += 4;
            return item;
        }

        /// <summary>
        /// Agrega las funciones del UCV-117 1.05.
        /// </summary>
        protected override void agregarFunciones()
        {
            base.agregarFunciones();
            this.agregarFuncionesDePresionAuxiliar();
        }

        /// <summary>
        /// Agrega las funciones de registros históricos (registros de 64 bytes).
        /// </summary>
        protected override void agregarFuncionesDeRegistrosHistoricos()
        {
            Variable diario = this.variable("Históricos", "Internas", "Diarios_registro_ultimo");
            Variable horario = this.variable("Históricos", "Internas", "Horarios_registro_ultimo");
            this.agregarFuncionConManejador(0x0A, 1 * BytesRegistroHistorico + 2, this.manejador0x0A, diario);
            this.agregarFuncionConManejador(0x2A, 4 * BytesRegistroHistorico + 2, this.manejador0x2A, diario);
            this.agregarFuncionConManejador(0x4A, 12 * BytesRegistroHistorico + 2, this.manejador0x4A, diario);
            this.agregarFuncionConManejador(0x0B, 1 * BytesRegistroHistorico + 2, this.manejador0x0B, horario);
            this.agregarFuncionConManejador(0x2B, 4 * BytesRegistroHistorico + 2, this.manejador0x2B, horario);
            this.agregarFuncionConManejador(0x4B, 12 * BytesRegistroHistorico + 2, this.manejador0x4B, horario);
        }

        /// <summary>
        /// Agrega las funciones de la presión auxiliar (0x18 a 0x1F).
        /// </summary>
        protected virtual void agregarFuncionesDePresionAuxiliar()
        {
            this.agregarFuncionConManejador(0x18, 0x03, this.manejador0x18);
            this.agregarFuncionConManejador(0x19, 0x03, this.manejador0x19);
            this.agregarFuncionConManejador(0x1A, 0x03, this.manejador0x1A, this.CalibracionPresionAux);
            this.agregarFuncionConManejador(0x1B, 0x20, this.manejador0x1B);
            this.agregarFuncionConManejador(0x1C, 0x09, this.manejador0x1C);
            this.agregarFuncionConManejador(0x1E, 0x03, this.manejador0x1E,
                this.variable("Presión Auxiliar", "Cero y span", "Cero"),
                this.variable("Presión Auxiliar", "Cero y span", "Span"));
            this.agregarFuncionConManejador(0x1F, 0x0A, this.manejador0x1F);
        }

        private void agregarFuncionConManejador(byte numero, int longRespuesta, FuncionHandler manejador, params Variable[] parametros)
        {
            this.agregarFuncion(crearFuncion(numero, longRespuesta, parametros));
            this.agregarManejadorFuncion(numero, manejador);
        }

        /// <summary>
        /// Asigna y crea las descargas y envíos para los grupos.
        /// </summary>
        protected override void asignarDescargaEnviarAGrupos()
        {
            base.asignarDescargaEnviarAGrupos();
            this.asignarDescargaEnviarAGrupoPresionAuxiliar();
        }

        /// <summary>
        /// Mapea los grupos de la presión auxiliar a sus funciones.
        /// </summary>
        protected virtual void asignarDescargaEnviarAGrupoPresionAuxiliar()
        {
            Grupo g = this.grupo("Presión Auxiliar", "Cero y span");
            g.FuncionLectura = 0x1F;
            g.FuncionEscritura = 0x1E;
            g = this.grupo("Presión Auxiliar", "Calib. Presión Auxiliar");
            g.FuncionLectura = 0x1B;
            g.FuncionEscritura = 0x1A;
        }

        #endregion AUXILIARES

        #region MANEJADORES

        /// <summary>
        /// Manejador de la función 24 (congelar la presión auxiliar).
        /// </summary>
        protected virtual bool manejador0x18(Byte f, Byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 0x06)
                this.presionAuxCongelada = true;
            return true;
        }

        /// <summary>
        /// Manejador de la función 25 (descongelar la presión auxiliar).
        /// </summary>
        protected virtual bool manejador0x19(Byte f, Byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 0x06)
                this.presionAuxCongelada = false;
            return true;
        }

        /// <summary>
        /// Manejador de la función 26 (escribir calibración de la presión auxiliar): como la 18, sincroniza los parámetros si el equipo confirma.
        /// </summary>
        protected virtual bool manejador0x1A(Byte f, Byte[] respuesta, Correctora c)
        {
            return this.manejador0x12(f, respuesta, c);
        }

        /// <summary>
        /// Manejador de la función 27 (leer calibración de la presión auxiliar): 5 valores float y 5 ADC.
        /// </summary>
        protected virtual bool manejador0x1B(Byte f, Byte[] respuesta, Correctora c)
        {
            int points = 5;
            int offset = 1;
            Calibracion calPres = this.CalibracionPresionAux;
            calPres.ReasignarUnidadActual(new Unidad[] { new NoUnidad(), new NoUnidad(), new NoUnidad(), this.unidadPresionActual });
            calPres.BorrarTodasEntradas();
            for (int i = 0; i < points; i++)
            {
                String valueIndex = "Presión " + (i + 1).ToString();
                float value = BitConverter.ToSingle(respuesta, offset + i * 4);
                value = (float)FabricaUnidades.Convertir(this.unidadPresionBase, this.unidadPresionActual, value);
                UInt16 adc = BitConverter.ToUInt16(respuesta, offset + points * 4 + i * 2);
                calPres.agregarEntrada(valueIndex, value, adc, this.unidadPresionActual.FormaCorta);
            }
            calPres.sincronizar();
            return true;
        }

        /// <summary>
        /// Manejador de la función 28 (leer presión auxiliar): valor, ADC y estado de congelado.
        /// </summary>
        protected virtual bool manejador0x1C(Byte f, Byte[] respuesta, Correctora c)
        {
            int offset = 1;
            VariableSimple pV = (VariableSimple)this.variable("Actuales", "Instant", "PresAux_Inst_Valor");
            pV.Dato = BitConverter.ToSingle(respuesta, offset);
            pV.sincronizar();
            VariableSimple pI = (VariableSimple)this.variable("Actuales", "Instantáneos", "Presión auxiliar");
            pI.Dato = pV.Dato;
            pI.sincronizar();
            offset += 4;
            VariableSimple pAD = (VariableSimple)this.variable("Actuales", "Instant", "PresAux_Inst_AD");
            pAD.Dato = BitConverter.ToUInt16(respuesta, offset);
            pAD.sincronizar();
            offset += 2;
            this.presionAuxCongelada = (respuesta[offset] == 0xFF);
            return true;
        }

        /// <summary>
        /// Manejador de la función 30 (escribir cero y span de la presión auxiliar): como la 18, sincroniza los parámetros si el equipo confirma.
        /// </summary>
        protected virtual bool manejador0x1E(Byte f, Byte[] respuesta, Correctora c)
        {
            return this.manejador0x12(f, respuesta, c);
        }

        /// <summary>
        /// Manejador de la función 31 (leer cero y span de la presión auxiliar).
        /// </summary>
        protected virtual bool manejador0x1F(Byte f, Byte[] respuesta, Correctora c)
        {
            VariableSimple cero = (VariableSimple)this.variable("Presión Auxiliar", "Cero y span", "Cero");
            cero.Dato = BitConverter.ToSingle(respuesta, 1);
            cero.sincronizar();
            VariableSimple span = (VariableSimple)this.variable("Presión Auxiliar", "Cero y span", "Span");
            span.Dato = BitConverter.ToSingle(respuesta, 5);
            span.sincronizar();
            return true;
        }

        #endregion MANEJADORES
    }
}
