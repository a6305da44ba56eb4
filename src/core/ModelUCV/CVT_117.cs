/*
 * Models one serial-connected unit by extending UCV_117_Ver02. It adds phone contacts, GPRS modem
 * and SIM settings, and an assignment of contacts to SMS alarms. Variables are registered under
 * three-level paths. Functions are registered with their parameter variables and reply handlers,
 * and each UI group is tied to a read function and a write function. Several alias function
 * numbers share one wire function: ejecutarFuncion copies the alias's parameters into the shared
 * function before framing, and FinalFuncion maps the reply's sub-function byte back to the alias.
 * Handlers decode replies at fixed byte offsets into the variables and call sincronizar on each
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Correctoras.src.core.enums;
using Correctoras.src.core.Unidades;
using Correctoras.src.core.ModelUCV;

namespace Correctoras.src.core.ModelUCV
{
    /// <summary>
    /// Most overrides here only call the base. The overrides with bodies do five things: add the
    /// modem, contact and alarm-association variables, register their functions and handlers,
    /// replace the configuration reply layout, reroute alias numbers onto shared wire functions,
    /// and force CRC16 on every frame built by ejecutarFuncion. State moves through the named
    /// variables. Handlers write decoded reply fields into them, and ejecutarFuncion reads them
    /// back when it frames a request, so a variable's path is effectively its address on the wire.
    /// </summary>
    public class CVT_117 : UCV_117_Ver02
    {
        public override bool PresionCongelada { get { return base.PresionCongelada; } }
        /// <summary>
        /// major, minor, build and revision report version 1.0.0.0. Each getter returns a fixed
        /// literal and reads no device data.
        /// </summary>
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
        /// Admin password held as a string in Cálculo y Sistema / Contraseña / Administrador.
        /// manejador0x03 fills it from eight ASCII bytes of the configuration reply, and login
        /// overwrites it. A null Dato reads as an empty string; a non-string Dato would make the
        /// cast throw InvalidCastException. The setter only assigns Dato, while login calls
        /// sincronizar after assigning the same variable.
        /// </summary>
        public string PasswordAdmin
        {
            get{
                String ret = "";
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador");
                if (var.Dato != null) {
                    ret = (String) var.Dato;
                }
                return ret;
            }
            set
            {
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador");
                var.Dato = value;
            }
        }

        /// <summary>
        /// Works like PasswordAdmin for the Operador variable. An empty string comes back on a null
        /// Dato, and manejador0x03 fills it from the eight ASCII bytes that follow the admin
        /// password in the configuration reply.
        /// </summary>
        public string PasswordOpera
        {
            get
            {
                String ret = "";
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Operador");
                if (var.Dato != null)
                {
                    ret = (String)var.Dato;
                }
                return ret;
            }
            set
            {
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Operador");
                var.Dato = value;
            }
        }

        /// <summary>
        /// Local admin password kept as an int. manejador0x03 decodes it with BitConverter.ToInt32,
        /// and the setter boxes an int, so the getter's unboxing cast matches both writers. A null
        /// Dato, as before the first configuration reply, reads as 0.
        /// </summary>
        public int PasswordAdminLocal
        {
            get
            {
                int ret = 0;
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador local");
                if (var.Dato != null)
                {
                    ret = (int)var.Dato;
                }
                return ret;
            }
            set
            {
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador local");
                var.Dato = value;
            }
        }
        /// <summary>
        /// Mirrors PasswordAdminLocal for the Operador local variable, whose four bytes follow the
        /// local admin password in the configuration reply.
        /// </summary>
        public int PasswordOperadorLocal
        {
            get
            {
                int ret = 0;
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Operador local");
                if (var.Dato != null)
                {
                    ret = (int)var.Dato;
                }
                return ret;
            }
            set
            {
                VariableSimple var = this.variableSimple("Cálculo y Sistema", "Contraseña", "Operador local");
                var.Dato = value;
            }
        }

        /// <summary>
        /// Raised by manejador0x21 after an alarm-association reply is decoded. It carries six
        /// ContactoAlarma entries numbered 0 to 5 and five Contacto entries built from the current
        /// contact variables. Nothing is raised when no handler is attached.
        /// </summary>
        public event Action<List<ContactoAlarma>, List<Contacto>> OnAlarmaAsociacionChange;
        #region constructor
        /// <summary>
        /// Passes the serial settings to the base and fixes CRC16 as the frame validation type for
        /// this model. The display name is set afterwards.
        /// </summary>
        public CVT_117(String com, int baudRate, int dataBit, System.IO.Ports.Parity parity, System.IO.Ports.StopBits stop, bool trabajarSinConexion)
            : base(com, baudRate, dataBit, parity, stop, trabajarSinConexion, Correctoras.src.core.enums.TipoValidTrama.CRC16)
        {
            Nombre = "CVT-117";
        }
        #endregion constructor
        #region descarga y envio al datalogger

        /// <summary>
        /// Ignores the valTipo argument and asks the base for a full read with CRC16, then issues
        /// the reads this model adds. The association read goes last because manejador0x21 builds
        /// its contact list from the contact name and phone variables. If replies are handled in
        /// request order, the event then carries the names just read by the five contact requests.
        /// </summary>
        public override void leerTodaConfiguracion(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            base.leerTodaConfiguracion(TipoValidTrama.CRC16);

            this.leerContactosTelefonicos();
            this.leerConfiguracionModemGPRS();
            this.leerConfiguracionAPN();
            this.leerAsociacionDeContactosConAlarmas();
        }
        /// <summary>
        /// Sends raw function 0x21 with no parameters. ejecutarFuncion takes its default branch for
        /// it, FinalFuncion does not remap it, and manejador0x21 decodes the six 22-byte alarm
        /// blocks of the reply.
        /// </summary>
        private void leerAsociacionDeContactosConAlarmas()
        {
            ejecutarFuncion((byte)0x21, TipoValidTrama.CRC16);
        }
        /// <summary>
        /// Requests the five contacts one by one through their alias numbers. ejecutarFuncion turns
        /// each into a 0x23 frame carrying that contact's number, and FinalFuncion maps each reply
        /// back to its alias by the reply's second byte.
        /// </summary>
        private void leerContactosTelefonicos()
        {
            this.ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto1Red, TipoValidTrama.CRC16);
            this.ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto2Red, TipoValidTrama.CRC16);
            this.ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto3Red, TipoValidTrama.CRC16);
            this.ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto4Red, TipoValidTrama.CRC16);
            this.ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto5Red, TipoValidTrama.CRC16);
        }
        /// <summary>
        /// Single request for the web server and online-mode settings, decoded by manejador0x27.
        /// This number has no alias remapping in ejecutarFuncion or FinalFuncion.
        /// </summary>
        private void leerConfiguracionModemGPRS()
        {
            this.ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.LeerConfiguracionModemGPRS, TipoValidTrama.CRC16);
        }
        /// <summary>
        /// Reads both SIM blocks. Each alias becomes a 0x25 frame whose only body byte is the SIM
        /// number, 1 or 2, taken from the internal NroSim variables.
        /// </summary>
        private void leerConfiguracionAPN()
        {
            this.ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosApn1Red, TipoValidTrama.CRC16);
            this.ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosApn2Red, TipoValidTrama.CRC16);
        }


        #endregion descarga y envio al datalogger

        #region agregar funciones descarga
        /// <summary>
        /// Registers the model's extra functions after the base ones. Each shared wire function
        /// (0x23, the contact write, 0x24, 0x25) starts with no parameters. Alias numbers carry the
        /// variables for one contact or SIM, and ejecutarFuncion copies an alias's list into the
        /// shared function at send time. Handlers are registered under both the wire number and
        /// each alias because FinalFuncion can dispatch a reply under either. The variable paths
        /// here must match those registered by agregarRedGSM, agregarContactosTelefonicos and
        /// agregarAsociacionDeAlarmasConContactos.
        /// </summary>
        protected override void agregarFunciones()
        {
            base.agregarFunciones();

            // Shared contact-read function. Its parameter list starts empty and is replaced on
            // every contact read, so between calls it holds whichever alias was sent last.
            Funcion func = crearFuncion((byte)0x23, 56);
            agregarFuncion(func);
            agregarManejadorFuncion(0x23, new FuncionHandler(manejador0x23));

            // Contact 1 read alias. Its only parameter is ContactNum1, a byte holding 1, so the
            // frame becomes 0x23, 1, then the CRC. manejador0x23 handles the reply and picks the
            // contact from byte 1 of the reply, not from the alias used.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto1Red, 56, variable("Contactos telefónicos", "Contacto 1", "ContactNum1"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto1Red, new FuncionHandler(manejador0x23));

            // Contacts 2 to 5 repeat the pattern. ContactNum2 to ContactNum5 hold 2 to 5, and that
            // byte becomes the second byte of the frame.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto2Red, 56, variable("Contactos telefónicos", "Contacto 2", "ContactNum2"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto2Red, new FuncionHandler(manejador0x23));

            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto3Red, 56, variable("Contactos telefónicos", "Contacto 3", "ContactNum3"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto3Red, new FuncionHandler(manejador0x23));

            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto4Red, 56, variable("Contactos telefónicos", "Contacto 4", "ContactNum4"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto4Red, new FuncionHandler(manejador0x23));

            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto5Red, 56, variable("Contactos telefónicos", "Contacto 5", "ContactNum5"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto5Red, new FuncionHandler(manejador0x23));

            // Shared contact-write function, created empty and filled by ejecutarFuncion from one
            // of the five write aliases below. Its handler, manejador0x22, accepts any reply.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed, 56);
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed, new FuncionHandler(manejador0x22));

            // Contact 1 write alias. The body is the contact number byte, the phone text (declared
            // 20 characters) and the name text (declared 32). manejador0x23 reads the same fields
            // back at offsets 1, 2 and 22.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed1, 56,
                     variable("Contactos telefónicos", "Contacto 1", "ContactNum1"), variable("Contactos telefónicos", "Contacto 1", "NroTelef1"), variable("Contactos telefónicos", "Contacto 1", "NombreContacto1"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed1, new FuncionHandler(manejador0x22));

            // Contacts 2 to 5 use the same three fields with their own numbered variables, so a
            // write touches only one contact.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed2, 56,
                variable("Contactos telefónicos", "Contacto 2", "ContactNum2"), variable("Contactos telefónicos", "Contacto 2", "NroTelef2"), variable("Contactos telefónicos", "Contacto 2", "NombreContacto2"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed2, new FuncionHandler(manejador0x22));

            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed3, 56,
                variable("Contactos telefónicos", "Contacto 3", "ContactNum3"), variable("Contactos telefónicos", "Contacto 3", "NroTelef3"), variable("Contactos telefónicos", "Contacto 3", "NombreContacto3"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed3, new FuncionHandler(manejador0x22));


            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed4, 56,
                variable("Contactos telefónicos", "Contacto 4", "ContactNum4"), variable("Contactos telefónicos", "Contacto 4", "NroTelef4"), variable("Contactos telefónicos", "Contacto 4", "NombreContacto4"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed4, new FuncionHandler(manejador0x22));

            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed5, 56,
                variable("Contactos telefónicos", "Contacto 5", "ContactNum5"), variable("Contactos telefónicos", "Contacto 5", "NroTelef5"), variable("Contactos telefónicos", "Contacto 5", "NombreContacto5"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed5, new FuncionHandler(manejador0x22));

            // Alarm-association read, sent as raw 0x21 with no parameters. Group Envío de SMS uses
            // this number directly as its read function.
            func = crearFuncion((byte)0x21, 135);
            agregarFuncion(func);
            agregarManejadorFuncion(0x21, new FuncionHandler(manejador0x21));

            // Alarm-association write. The 36 UI variables listed here are not what gets sent:
            // ejecutarFuncion clears this list and substitutes the six packed blocks built by
            // mapearEscAsignacionDeContactos. The blocks come in the order temperature, pressure
            // 1, pressure 2, level, digital input 1, digital input 2.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionAlarmasDeContactosRed, 135,
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_1"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_2"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_3"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_4"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_5"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioTemp"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_1"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_2"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_3"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_4"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_5"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres1"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_1"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_2"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_3"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_4"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_5"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres2"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_1"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_2"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_3"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_4"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_5"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioNivel"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_1"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_2"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_3"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_4"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_5"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig1"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_1"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_2"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_3"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_4"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_5"),
               variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig2"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionAlarmasDeContactosRed, new FuncionHandler(manejador0x20));

            // Shared SIM-write function, created empty and filled at send time from the
            // EscribirDatosApn1Red or EscribirDatosApn2Red alias.
            func = crearFuncion((byte)0x24, 67);
            agregarFuncion(func);
            agregarManejadorFuncion(0x24, new FuncionHandler(manejador0x24));

            // SIM 1 write alias. The internal NroSim1 byte (0x01) goes first, ahead of the
            // activation flag, APN, user and password, so the frame names the SIM its fields
            // belong to.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosApn1Red, 67,
                variable("Modem GPRS", "Interna", "NroSim1"), variable("Modem GPRS", "SIM 1", "ModGPRS_SIM1_ACT"), variable("Modem GPRS", "SIM 1", "ModGPRS_SIM1_APN"),
                variable("Modem GPRS", "SIM 1", "ModGPRS_SIM1_USERID"), variable("Modem GPRS", "SIM 1", "ModGPRS_SIM1_PASS"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosApn1Red, new FuncionHandler(manejador0x24));

            // SIM 2 write alias, identical except that it uses NroSim2 (0x02) and the SIM 2
            // variables.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosApn2Red, 67,
                variable("Modem GPRS", "Interna", "NroSim2"), variable("Modem GPRS", "SIM 2", "ModGPRS_SIM2_ACT"), variable("Modem GPRS", "SIM 2", "ModGPRS_SIM2_APN"),
                variable("Modem GPRS", "SIM 2", "ModGPRS_SIM2_USERID"), variable("Modem GPRS", "SIM 2", "ModGPRS_SIM2_PASS"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirDatosApn2Red, new FuncionHandler(manejador0x24));

            // Shared SIM-read function, filled from the read aliases at send time and handled by
            // manejador0x25.
            func = crearFuncion((byte)0x25, 67);
            agregarFuncion(func);
            agregarManejadorFuncion(0x25, new FuncionHandler(manejador0x25));

            // SIM 1 read alias. Only the SIM number is sent, giving a frame of 0x25, 1 and the
            // CRC. The reply's second byte carries that number back, and FinalFuncion uses it to
            // pick the alias.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosApn1Red, 67, variable("Modem GPRS", "Interna", "NroSim1"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosApn1Red, new FuncionHandler(manejador0x25));

            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosApn2Red, 67, variable("Modem GPRS", "Interna", "NroSim2"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerDatosApn2Red, new FuncionHandler(manejador0x25));


            // Web server and online-mode write. The eleven parameters are framed in the order
            // manejador0x27 decodes the read reply: IP, DNS name, port, online mode, report
            // period, report time, retry wait, server attempts, network attempts, network timeout,
            // server timeout. Reordering either side without the other would shift every later
            // field.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionModemGPRS, 104, 
                variable("Modem GPRS", "Web Server", "ModGPRSServerIp"),  variable("Modem GPRS", "Web Server", "ModGPRSServerDNS"), variable("Modem GPRS", "Web Server", "ModGPRSServerPort"),
                variable("Modem GPRS", "Modo Online", "ModGPRS_Modo"), variable("Modem GPRS", "Web Server", "ModGPRSServerPeriodoReporte"), variable("Modem GPRS", "Web Server", "ModGPRSServerHoraReporte"),
                variable("Modem GPRS", "Web Server", "ModGPRSServerReintentosEspera"), variable("Modem GPRS", "Web Server", "ModGPRSServerIntentosConexion"), variable("Modem GPRS", "Web Server", "ModGPRSRedIntentosConexion"),
                variable("Modem GPRS", "Web Server", "ModGPRSRedTimeOut"), variable("Modem GPRS", "Web Server", "ModGPRSServerTimeOut"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionModemGPRS, new FuncionHandler(manejador0x26));

            // Modem read with no parameters. The reply is decoded by manejador0x27.
            func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerConfiguracionModemGPRS, 104);
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerConfiguracionModemGPRS, new FuncionHandler(manejador0x27));

        }

        protected override void agregarFuncionLeerPunterosHistoricos()
        {
            base.agregarFuncionLeerPunterosHistoricos();
        }

        public override void leerPunterosDeHistoricos(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            base.leerPunterosDeHistoricos(valTipo);
        }

        /// <summary>
        /// Builds and sends one request frame: the function number, each parameter's bytes, then a
        /// check. Alias numbers for contacts and SIM blocks are rewritten to their shared wire
        /// number, and the alias's parameters are copied into the shared function first, so one
        /// wire function serves several groups. For the association write, the parameters are
        /// rebuilt from the UI variables on every call, so edits made since the last send are
        /// included.
        /// </summary>
        public override void ejecutarFuncion(byte numero, int timeOut, PrioridadEjecucion p, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            Funcion func = null;
            //hay problema con los LRC de la trama, estamos configurando CRC16
            valTipo = TipoValidTrama.CRC16;

            {
                // Each alias case reads the alias's parameter list before numero is overwritten,
                // because afterwards this.funcion(numero) returns the shared function. Example:
                // LeerDatosDeContacto3Red carries ContactNum3, which holds 3. After the switch,
                // numero is 0x23 and the only parameter is that variable, so the body starts 0x23,
                // 3.
                switch (numero)
                {
                    case Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto1Red:
                    case Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto2Red:
                    case Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto3Red:
                    case Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto4Red:
                    case Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto5Red:
                        List<Variable> parametros = this.funcion(numero).Parametros;
                        numero = 0x23;
                        func = this.funcion(numero);
                        // Clearing before AddRange keeps the parameters of a previously sent alias
                        // out of this frame.
                        func.Parametros.Clear();
                        func.Parametros.AddRange(parametros);
                        break;
                    case Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed1:
                    case Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed2:
                    case Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed3:
                    case Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed4:
                    case Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed5:
                        // Contact write aliases give the shared contact-write function the number,
                        // phone and name of a single contact.
                        List<Variable> parametrosContacto = this.funcion(numero).Parametros;
                        numero = Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed;
                        func = this.funcion(numero);
                        func.Parametros.Clear();
                        func.Parametros.AddRange(parametrosContacto);
                        break;
                    case Correctoras.src.core.Funciones.Funcion.LeerDatosApn1Red:
                    case Correctoras.src.core.Funciones.Funcion.LeerDatosApn2Red:
                        // SIM read aliases become 0x25, and their only body byte is the SIM
                        // number.
                        List<Variable> parametrosApnLectura = this.funcion(numero).Parametros;
                        numero = 0x25;
                        func = this.funcion(numero);
                        func.Parametros.Clear();
                        func.Parametros.AddRange(parametrosApnLectura);
                        break;
                    case Correctoras.src.core.Funciones.Funcion.EscribirDatosApn1Red:
                    case Correctoras.src.core.Funciones.Funcion.EscribirDatosApn2Red:
                        // SIM write aliases become 0x24, carrying the SIM number, activation byte,
                        // APN, user and password.
                        List<Variable> parametrosApnEscritura = this.funcion(numero).Parametros;
                        numero = 0x24;
                        func = this.funcion(numero);
                        func.Parametros.Clear();
                        func.Parametros.AddRange(parametrosApnEscritura);
                        break;
                    // Numbers with no alias are sent with the parameters they were registered
                    // with. This covers 0x21, the modem functions and the base's functions.
                    default:
                        func = this.funcion(numero);
                        break;
                }
            }

            //aviso a listeners
            ejecutarAntesDeEjecFuncion(numero);

            // The listeners notified just above receive the wire number, resolved after alias
            // rewriting. For the association write, the registered UI variables are replaced by
            // the six AsigContAlarma variables. The body is then 6 × 22 = 132 bytes when each
            // comment fits its 16 characters.
            if (numero == Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionAlarmasDeContactosRed)
            {
                func = this.funcion(numero);
                func.Parametros.Clear();
                func.Parametros.AddRange(this.mapearEscAsignacionDeContactos());
            }
            
            #region armo la respuesta
            // The frame starts with the wire function number, and parameter bytes follow in list
            // order. The order in which a function's variables were registered is therefore its
            // wire layout.
            List<byte> rtaAux = new List<byte>();
            rtaAux.Add(numero);
            foreach (Variable var in func.Parametros)
            {
                // The encoding depends on the variable's expression type. Types not listed here
                // fall through to ToByteArray.
                switch (var.TipoExpresionRegular)
                {
                    // A time such as 06:00 splits on ':' into 6 and 0, one byte each. A part that
                    // is not numeric or lies outside 0..255 makes Convert.ToByte throw.
                    case TipoValidExpresion.Reloj24Horas:
                        foreach (String str in ((VariableSimple)var).Dato.ToString().Split(':'))
                        {
                            byte b = Convert.ToByte(str);
                            rtaAux.Add(b);
                        }
                        break;
                    case TipoValidExpresion.IPv4:
                        foreach (String str in (((VariableSimple)var).Dato.Equals("") ? "0.0.0.0" : ((VariableSimple)var).Dato.ToString()).Split('.'))
                        {
                            byte b = 0;
                            if (str != "") {
                                b = Convert.ToByte(str);
                            }
                            rtaAux.Add(b);
                        }
                        break;
                    // An empty DNS name is sent as LongitudDato zero bytes, so the frame length
                    // does not depend on whether a name is set. A non-empty name goes through
                    // ToByteArray.
                    case TipoValidExpresion.Dns:
                        {//completo para que siempre tenga la misma longitud
                            VariableSimple ss = (VariableSimple)var;
                            if (ss.Dato.Equals(""))
                            {
                                for (int i = 0; i < ss.LongitudDato; i++)
                                {
                                    rtaAux.Add(0x00);
                                }
                            }
                            else
                            {
                                foreach (byte b in var.ToByteArray())
                                {
                                    rtaAux.Add(b);
                                }
                            }
                        }
                        break;
                    // Packed alarm blocks already hold their final bytes in Dato, set by
                    // mapearEscAsignacionDeContactos, so they are appended unchanged. A Dato that
                    // is not a byte array makes the cast throw.
                    case TipoValidExpresion.AsigContAlarma:
                        {
                            byte[] bb = (byte[])((VariableSimple)var).Dato;
                            rtaAux.AddRange(bb);
                        }
                        break;
                    // Every other type serializes itself through ToByteArray.
                    default:
                        foreach (byte b in var.ToByteArray())
                        {
                            rtaAux.Add(b);
                        }
                        break;
                }
            }

            // valTipo was forced to CRC16 earlier in this method, so this LRC branch is not taken
            // here.
            if (valTipo == TipoValidTrama.LRC)
            {
                rtaAux.Add(Utilidades.lrc(rtaAux.ToArray()));
            }

            // The CRC is computed over every byte so far, function number included, and
            // Utilidades.crc supplies the bytes appended.
            if (valTipo == TipoValidTrama.CRC16)
            {
                rtaAux.AddRange(Utilidades.crc(rtaAux.ToArray()));
            }

            #endregion armo la respuesta

            // Normal priority uses the default send, and any other priority value is sent as Alta.
            // The check type passed along is the TipoValidacionTrama property, not the local
            // valTipo.
            if (p == PrioridadEjecucion.Normal)
                conn.Enviar(rtaAux.ToArray(), timeOut, TipoValidacionTrama);
            else
                conn.Enviar(rtaAux.ToArray(), timeOut, ConexionSerie.PrioridadRequest.Alta, TipoValidacionTrama);
        }

        /// <summary>
        /// Builds the six packed blocks sent by the association write, one per alarm. Each block is
        /// a 22-character string: the alarm index digit, the digits of the checked contacts in
        /// ascending order, '0' padding to six characters, then the comment with nulls turned into
        /// spaces, padded with spaces to 22. The first six characters become one byte each by digit
        /// value, and the rest go through Utilidades.StringToBytes. Each block is stored in its
        /// internal variable and returned in index order 0 to 5.
        /// </summary>
        private List<Variable> mapearEscAsignacionDeContactos() { 
            List<Variable> var= new List<Variable>();

            // Temperature is alarm index 0, the first character of its block.
            // sincronizarLecturaAsociacionDeContactos routes read blocks by the same index.
            String alarmaTemp="0";
            VariableSimple var1 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_1");
            // Each checkbox Dato must hold a bool for the unboxing cast. They are registered with
            // false as their value.
            if ((bool)var1.Dato) alarmaTemp+="1";
            var1 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_2");
            if ((bool)var1.Dato) alarmaTemp+="2";
            var1 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_3");
            if ((bool)var1.Dato) alarmaTemp+="3";
            var1 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_4");
            if ((bool)var1.Dato) alarmaTemp+="4";
            var1 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_5");
            if ((bool)var1.Dato) alarmaTemp+="5";
            // Example: contacts 2 and 5 checked give "025", padded to "025000", which becomes the
            // bytes 0, 2, 5, 0, 0, 0. Zero bytes fill unused contact slots, and the reader ignores
            // them.
            alarmaTemp=alarmaTemp.PadRight(6,'0');
            
            var1= (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioTemp");
            var1.sincronizar();
            String auxvar1 = var1.Dato.ToString();
            // Nulls left in a comment read from the device are replaced by spaces, so the text
            // pads and sends as printable characters.
            auxvar1 = auxvar1.Replace("\0", " ");
            alarmaTemp = alarmaTemp + auxvar1;
            
            // 22 characters are 6 for the index and contacts plus 16 for the comment, the length
            // declared for each comment variable. PadRight only lengthens, so the total is 22 only
            // when the comment has at most 16 characters.
            alarmaTemp = alarmaTemp.PadRight(22, ' ');

            // Each of the first six characters is a digit parsed to its numeric value, not its
            // character code: '2' becomes byte 2, not 0x32.
            List<byte> auxar1= new List<byte>();
            for (byte i = 0; i < 6; i++)
                auxar1.Add(Byte.Parse(alarmaTemp[i].ToString()));
            // Characters from position 6 onward, the comment, are converted as text.
            auxar1.AddRange(Utilidades.StringToBytes(alarmaTemp.Substring(6)));
            
            // The bytes go into the internal Temperatura variable, whose AsigContAlarma type makes
            // ejecutarFuncion append them unchanged.
            var1 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Interna", "Temperatura");
            var1.Dato = auxar1.ToArray();
            var1.sincronizar();
            var.Add(var1);

            // Pressure 1 repeats the same packing with leading index 1 and stores it in Presion_1.
            String alarmaPres1 = "1";
            VariableSimple var2 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_1");
            if ((bool)var2.Dato) alarmaPres1 += "1";
            var2 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_2");
            if ((bool)var2.Dato) alarmaPres1 += "2";
            var2 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_3");
            if ((bool)var2.Dato) alarmaPres1 += "3";
            var2 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_4");
            if ((bool)var2.Dato) alarmaPres1 += "4";
            var2 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_5");
            if ((bool)var2.Dato) alarmaPres1 += "5";
            alarmaPres1 = alarmaPres1.PadRight(6, '0');

            var2 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres1");
            var2.sincronizar();
            String auxvar2 = var2.Dato.ToString();
            auxvar2 = auxvar2.Replace("\0", " ");
            alarmaPres1 = alarmaPres1 + auxvar2;

            alarmaPres1 = alarmaPres1.PadRight(22, ' ');

            List<byte> auxar2 = new List<byte>();
            for (byte i = 0; i < 6; i++)
                auxar2.Add(Byte.Parse(alarmaPres1[i].ToString()));
            auxar2.AddRange(Utilidades.StringToBytes(alarmaPres1.Substring(6)));

            var2 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Interna", "Presion_1");
            var2.Dato = auxar2.ToArray();
            var2.sincronizar();
            var.Add(var2);

            // Pressure 2 uses leading index 2 and stores it in Presion_2.
            String alarmaPres2 = "2";
            VariableSimple var3 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_1");
            if ((bool)var3.Dato) alarmaPres2 += "1";
            var3 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_2");
            if ((bool)var3.Dato) alarmaPres2 += "2";
            var3 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_3");
            if ((bool)var3.Dato) alarmaPres2 += "3";
            var3 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_4");
            if ((bool)var3.Dato) alarmaPres2 += "4";
            var3 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_5");
            if ((bool)var3.Dato) alarmaPres2 += "5";
            alarmaPres2 = alarmaPres2.PadRight(6, '0');

            var3 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres2");
            var3.sincronizar();
            String auxvar3 = var3.Dato.ToString();
            auxvar3 = auxvar3.Replace("\0", " ");
            alarmaPres2 = alarmaPres2 + auxvar3;

            alarmaPres2 = alarmaPres2.PadRight(22, ' ');

            List<byte> auxar3 = new List<byte>();
            for (byte i = 0; i < 6; i++)
                auxar3.Add(Byte.Parse(alarmaPres2[i].ToString()));
            auxar3.AddRange(Utilidades.StringToBytes(alarmaPres2.Substring(6)));

            var3 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Interna", "Presion_2");
            var3.Dato = auxar3.ToArray();
            var3.sincronizar();
            var.Add(var3);

            // Level uses leading index 3 and stores it in Nivel.
            String alarmaNivel = "3";
            VariableSimple var4 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_1");
            if ((bool)var4.Dato) alarmaNivel += "1";
            var4 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_2");
            if ((bool)var4.Dato) alarmaNivel += "2";
            var4 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_3");
            if ((bool)var4.Dato) alarmaNivel += "3";
            var4 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_4");
            if ((bool)var4.Dato) alarmaNivel += "4";
            var4 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_5");
            if ((bool)var4.Dato) alarmaNivel += "5";
            alarmaNivel = alarmaNivel.PadRight(6, '0');

            var4 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioNivel");
            var4.sincronizar();
            String auxvar4 = var4.Dato.ToString();
            auxvar4 = auxvar4.Replace("\0", " ");
            alarmaNivel = alarmaNivel + auxvar4;

            alarmaNivel = alarmaNivel.PadRight(22, ' ');

            List<byte> auxar4 = new List<byte>();
            for (byte i = 0; i < 6; i++)
                auxar4.Add(Byte.Parse(alarmaNivel[i].ToString()));
            auxar4.AddRange(Utilidades.StringToBytes(alarmaNivel.Substring(6)));

            var4 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Interna", "Nivel");
            var4.Dato = auxar4.ToArray();
            var4.sincronizar();
            var.Add(var4);

            // Digital input 1 uses leading index 4 and stores it in EntDig_1.
            String alarmaEDig1 = "4";
            VariableSimple var51 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_1");
            if ((bool)var51.Dato) alarmaEDig1 += "1";
            var51 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_2");
            if ((bool)var51.Dato) alarmaEDig1 += "2";
            var51 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_3");
            if ((bool)var51.Dato) alarmaEDig1 += "3";
            var51 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_4");
            if ((bool)var51.Dato) alarmaEDig1 += "4";
            var51 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_5");
            if ((bool)var51.Dato) alarmaEDig1 += "5";
            alarmaEDig1 = alarmaEDig1.PadRight(6, '0');

            var51 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig1");
            var51.sincronizar();
            String auxvar51 = var51.Dato.ToString();
            auxvar51 = auxvar51.Replace("\0", " ");
            alarmaEDig1 = alarmaEDig1 + auxvar51;

            alarmaEDig1 = alarmaEDig1.PadRight(22, ' ');

            List<byte> auxar51 = new List<byte>();
            for (byte i = 0; i < 6; i++)
                auxar51.Add(Byte.Parse(alarmaEDig1[i].ToString()));
            auxar51.AddRange(Utilidades.StringToBytes(alarmaEDig1.Substring(6)));

            var51 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Interna", "EntDig_1");
            var51.Dato = auxar51.ToArray();
            var51.sincronizar();
            var.Add(var51);

            // Digital input 2 uses leading index 5 and stores it in EntDig_2.
            String alarmaEDig2 = "5";
            VariableSimple var52 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_1");
            if ((bool)var52.Dato) alarmaEDig2 += "1";
            var52 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_2");
            if ((bool)var52.Dato) alarmaEDig2 += "2";
            var52 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_3");
            if ((bool)var52.Dato) alarmaEDig2 += "3";
            var52 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_4");
            if ((bool)var52.Dato) alarmaEDig2 += "4";
            var52 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_5");
            if ((bool)var52.Dato) alarmaEDig2 += "5";
            alarmaEDig2 = alarmaEDig2.PadRight(6, '0');
            
            var52 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig2");
            var52.sincronizar();
            String auxvar52 = var52.Dato.ToString();
            auxvar52 = auxvar52.Replace("\0", " ");
            alarmaEDig2 = alarmaEDig2 + auxvar52;
            
            alarmaEDig2 = alarmaEDig2.PadRight(22, ' ');

            List<byte> auxar52 = new List<byte>();
            for (byte i = 0; i < 6; i++)
                auxar52.Add(Byte.Parse(alarmaEDig2[i].ToString()));
            auxar52.AddRange(Utilidades.StringToBytes(alarmaEDig2.Substring(6)));

            var52 = (VariableSimple)this.variable("Asignación de contactos a alarmas", "Interna", "EntDig_2");
            var52.Dato = auxar52.ToArray();
            var52.sincronizar();
            var.Add(var52);

            // The list order, temperature first and digital input 2 last, is the order of the
            // blocks in the frame.
            return var;
        }

        /// <summary>
        /// Decides whether a reply ends its request by passing it to the registered handlers.
        /// Shared wire numbers are first turned back into the alias that was sent, using the
        /// sub-function byte at index 1, so handler lookup matches the request. A reply whose
        /// number is not registered returns false. With LRC frames, the reply length must equal the
        /// function's LongitudRespuesta; with other check types the handlers run with no length
        /// test.
        /// </summary>
        protected override bool FinalFuncion(byte[] response)
        {
            bool esFinal = false;
            // conn.funcionNumero extracts the function number from the raw reply.
            byte funcNro = conn.funcionNumero(response);
            {//libero algunos manejadores de funcion
                // Example: a reply starting 0x23, 0x04 maps to LeerDatosDeContacto4Red. A
                // sub-function byte outside 1..5 leaves funcNro at 0x23, whose handler is also
                // manejador0x23.
                if (funcNro == 0x23)
                {
                    byte subFunc = response[1];
                    switch (subFunc)
                    {
                        case 0x01: funcNro = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto1Red; break;
                        case 0x02: funcNro = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto2Red; break;
                        case 0x03: funcNro = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto3Red; break;
                        case 0x04: funcNro = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto4Red; break;
                        case 0x05: funcNro = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto5Red; break;
                    }
                }

                // SIM reads map the same way: byte 1 equal to 1 or 2 selects LeerDatosApn1Red or
                // LeerDatosApn2Red, and any other value stays 0x25.
                if (funcNro == 0x25)
                {
                    byte subFunc = response[1];
                    switch (subFunc)
                    {
                        case 0x01: funcNro = Correctoras.src.core.Funciones.Funcion.LeerDatosApn1Red; break;
                        case 0x02: funcNro = Correctoras.src.core.Funciones.Funcion.LeerDatosApn2Red; break;
                    }
                }
            }
            
            // The result of the last handler dispatch is what the caller gets. Handlers here
            // return true once decoding completes.
            if (existeFuncion(funcNro))
            {
                Funcion func = funcion(funcNro);

                if (this.TipoValidacionTrama == TipoValidTrama.LRC)
                {
                    if (response.Length == func.LongitudRespuesta)
                    {
                        esFinal = ejecutarManejadorsFuncion(funcNro, response);
                    }
                    else
                    {
                        // On a length mismatch no handler runs. esFinal stays false and
                        // GrupoFuncionesInvalido is set.
                        this.GrupoFuncionesInvalido = true;
                    }
                }
                else
                {
                    esFinal = ejecutarManejadorsFuncion(funcNro, response);
                }
            }

            return esFinal;
        }

        #endregion agregar funciones descarga
        #region metodos

        /// <summary>
        /// Login sends the admin password variable as its only parameter, and manejador0x01 handles
        /// the reply. login fills that variable just before sending.
        /// </summary>
        public override void agregarFuncionDeLogin()
        {
            //login 
            Funcion func = crearFuncion(Correctoras.src.core.Funciones.Funcion.Login, 3, variable("Cálculo y Sistema", "Contraseña", "Administrador"));
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.Login, new FuncionHandler(manejador0x01));
        }

        public override void forzarSincronizacion()
        {
            base.forzarSincronizacion();
        }

        public override void conectar()
        {
            base.conectar();
        }

        public override void conectar(string com)
        {
            base.conectar(com);
        }

        public override void desconectar()
        {
            base.desconectar();
        }
        /// <summary>
        /// Stores the given password in the admin password variable, synchronizes it, then sends
        /// Login, so the frame carries this password. The value stays in the variable after the
        /// call, replacing whatever the configuration reply put there.
        /// </summary>
        public override void login(string password, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            VariableSimple varPass = (VariableSimple)variable("Cálculo y Sistema", "Contraseña", "Administrador");
            varPass.Dato = password;
            varPass.sincronizar();
            ejecutarFuncion(Correctoras.src.core.Funciones.Funcion.Login, valTipo);
        }
        public override Grupo cromatografia()
        {
            return base.cromatografia();
        }
        public override float fecha()
        {
            return base.fecha();
        }
        public override void cambiarFecha(float f)
        {
            base.cambiarFecha(f);
        }
        public override float hora()
        {
            return base.hora();
        }
        public override void cambiarHora(float f)
        {
            base.cambiarHora(f);
        }
        /// <summary>
        /// Firmware version as a float, parsed from the variable that manejador0x03 fills with 12
        /// ASCII characters, nulls turned into spaces. A null Dato yields 0. Text Convert.ToSingle
        /// cannot parse throws FormatException, and parsing uses the current culture's decimal
        /// separator.
        /// </summary>
        public override float firmware()
        {
            float ret = 0;
            VariableSimple var = (VariableSimple)variable("Cálculo y Sistema", "Producto", "Versión Firmware");
            if (var.Dato != null)
            {
                ret = Convert.ToSingle(var.Dato);
            }
            return ret;
        }
        public override DateTime fechaHora()
        {
            return base.fechaHora();
        }

        #endregion metodos
        #region reporte

        protected override void confeccionarEncabezado(Reporte r)
        {
            base.confeccionarEncabezado(r);
        }
        protected override void confeccionarRegistroActual(Reporte r)
        {
            base.confeccionarRegistroActual(r);
        }
        protected override void confeccionarHorarios(Reporte r)
        {
            base.confeccionarHorarios(r);
        }
        protected override void confeccionarDiarios(Reporte r)
        {
            base.confeccionarDiarios(r);
        }
        protected override void confeccionarCalbTemp(Reporte r)
        {
            base.confeccionarCalbTemp(r);
        }
        protected override void confeccionarCalbPress(Reporte r)
        {
            base.confeccionarCalbPress(r);
        }
        protected override void confeccionarSalidasDigitales(Reporte r)
        {
            base.confeccionarSalidasDigitales(r);
        }
        protected override void confeccionarListaAlarmas(Reporte r)
        {
            base.confeccionarListaAlarmas(r);
        }
        protected override void confeccionarListaEventos(Reporte r)
        {
            base.confeccionarListaEventos(r);
        }
        protected override void confeccionarHistoricosDiarios(Reporte r)
        {
            base.confeccionarHistoricosDiarios(r);
        }
        protected override void confeccionarHistoricosHorarios(Reporte r)
        {
            base.confeccionarHistoricosHorarios(r);
        }
        protected override void confeccionarCromatografia(Reporte r)
        {
            base.confeccionarCromatografia(r);
        }
        protected override void reporteAuditComienzo(Reporte r)
        {
            base.reporteAuditComienzo(r);
        }
        protected override void reporteAuditFin(Reporte r)
        {
            base.reporteAuditFin(r);
        }
        protected override void reporteAuditError(ReporteCodigoError c, Reporte r)
        {
            base.reporteAuditError(c, r);
        }
        protected override void reporteConfigNuevaLinea(String linea, Reporte r)
        {
            base.reporteConfigNuevaLinea(linea, r);
        }

        #endregion reporte

        #region minimos metodos

        public override void escribirTodaConfiguracion(bool escribirCalibs, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            base.escribirTodaConfiguracion(escribirCalibs, valTipo);
        }
        public override void refrescarUltimasAlarmas()
        {
            base.refrescarUltimasAlarmas();
        }
        public override void leerAlarmas(Int16 pagina)
        {
            base.leerAlarmas(pagina);
        }
        public override void refrescarUltimosEventos()
        {
            base.refrescarUltimosEventos();
        }
        public override void leerEventos(Int16 pagina)
        {
            base.leerEventos(pagina);
        }
        public override void enviarConfigAlarmas()
        {
            base.enviarConfigAlarmas();
        }
        public override void leerConfiguracionAlarmas(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            base.leerConfiguracionAlarmas(valTipo);
        }
        public override void cancelarDescargaHistorico()
        {
            base.cancelarDescargaHistorico();
        }
        public override bool estoyDescargandoHistoricos()
        {
            return base.estoyDescargandoHistoricos();
        }
        public override void leerCalibTemperatura(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            base.leerCalibTemperatura(valTipo);
        }
        public override void escribirCalibTemperatura()
        {
            base.escribirCalibTemperatura();
        }
        public override void congelarTemperatura()
        {
            base.congelarTemperatura();
        }
        public override void descongelarTemperatura()
        {
            base.descongelarTemperatura();
        }
        public override void leerCalibPresion(TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            base.leerCalibPresion(valTipo);
        }
        public override void escribirCalibPresion()
        {
            base.escribirCalibPresion();
        }
        public override void congelarPresion()
        {
            base.congelarPresion();
        }
        public override void descongelarPresion()
        {
            base.descongelarPresion();
        }

        #endregion minimos metodos

        #region que todos deberian agregar tarde o temprano

        protected override void agregarAlarmasEventos()
        {
            base.agregarAlarmasEventos();
        }
        protected override void agregarPuertos()
        {
            base.agregarPuertos();
        }
        protected override void agregarCalibracion()
        {
            base.agregarCalibracion();
        }
        protected override void agregarFechaHora()
        {
            base.agregarFechaHora();
        }
        protected override void agregarActualesInstantaneos()
        {
            base.agregarActualesInstantaneos();
        }
        protected override void agregarActualesAcumuladosHorarios()
        {
            base.agregarActualesAcumuladosHorarios();
        }
        protected override void agregarActualesAcumuladosDiarios()
        {
            base.agregarActualesAcumuladosDiarios();
        }
        protected override void agregarActualesAcumuladosAyer()
        {
            base.agregarActualesAcumuladosAyer();
        }
        protected override void agregarActualesInstantVars()
        {
            base.agregarActualesInstantVars();
        }
        protected override void agregarSalidasDigitales()
        {
            base.agregarSalidasDigitales();
        }

        #endregion que todos deberian agregar tarde o temprano

        #region manejadores de comandos 
        protected override void InicioDescarga()
        {
            base.InicioDescarga();
        }

        protected override void FinDescarga()
        {
            base.FinDescarga();
        }
        protected override void DescargaCancelada()
        {
            base.DescargaCancelada();
        }
        #endregion  manejadores de comandos
        #region ANEXO manejadores de comandos

        /// <summary>
        /// Login reply handler. Byte 1 gives the role: 0 means Operador and 1 means Administrador;
        /// any other value leaves logged false and the role Invalido. The first successful login
        /// while primerLogin is set clears the flag and raises the first-login notification once.
        /// The handler returns true for every reply, so FinalFuncion treats the request as finished
        /// even when login failed.
        /// </summary>
        public override bool manejador0x01(byte f, byte[] respuesta, Correctora c)
        {
            logged = false;
            this.securityRole = SecurityRole.Invalido;
            // Role and logged state are reset before the reply is checked, so a failed login also
            // clears a role from an earlier session.
            if (respuesta[1] == 0)
            {
                logged = true;
                this.securityRole = SecurityRole.Operador;
            }
            if (respuesta[1] == 1)
            {
                logged = true;
                this.securityRole = SecurityRole.Administrador;
            }

            // primerLogin is cleared before the notification is raised.
            if (logged && primerLogin)
            {
                primerLogin = false;
                this.InvokeOnPrimerLogin();
            }
            return true;
        }

        protected override bool manejador0x04(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x04(f, respuesta, c);
        }

        protected override bool manejador0x07(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x07(f, respuesta, c);
        }

        protected override bool manejador0x08(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x08(f, respuesta, c);
        }

        protected override bool manejador0x10(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x10(f, respuesta, c);
        }

        protected override bool manejador0x11(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x11(f, respuesta, c);
        }

        protected override bool manejador0x14(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x14(f, respuesta, c);
        }

        protected override bool manejador0x15(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x15(f, respuesta, c);
        }

        protected override bool manejador0x13(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x13(f, respuesta, c);
        }

        protected override bool manejador0x12(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x12(f, respuesta, c);
        }

        protected override bool manejador0x16(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x16(f, respuesta, c);
        }

        protected override bool manejador0x17(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x17(f, respuesta, c);
        }

        protected override bool manejador0x0E(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0E(f, respuesta, c);
        }


        protected override bool manejador0x0F(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0F(f, respuesta, c);
        }

        protected override bool manejador0x36(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x36(f, respuesta, c);
        }

        protected override bool manejador0x37(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x37(f, respuesta, c);
        }

        protected override bool manejador0x2A(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x2A(f, respuesta, c);
        }

        protected override bool manejador0x4A(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x4A(f, respuesta, c);
        }

        protected override bool manejador0x2B(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x2B(f, respuesta, c);
        }

        protected override bool manejador0x4B(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x4B(f, respuesta, c);
        }


        protected override bool manejador0x0C(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0C(f, respuesta, c);
        }

        protected override bool manejador0x0D(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0D(f, respuesta, c);
        }

        protected override bool manejador0x29(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x29(f, respuesta, c);
        }

        protected override bool manejador0x43(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x43(f, respuesta, c);
        }

        protected override bool manejador0x50(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x50(f, respuesta, c);
        }

        protected override bool manejador0x53(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x53(f, respuesta, c);
        }

        #endregion ANEXO manejadores de comandos
        #region despues borrar

        public override void confeccionarAuditable(Reporte r)
        {
            base.confeccionarAuditable(r);
        }

        protected override void confeccionarCalbPressAux(Reporte r)
        {
            base.confeccionarCalbPressAux(r);
        }

        protected override void agregarPresionAux()
        {
            base.agregarPresionAux();
        }

        protected override void agregarActuales()
        {
            base.agregarActuales();
        }

        /// <summary>
        /// Base variables are registered first, then the modem, contact and alarm-association
        /// variables. The function registrations and groups in this class look these up by path.
        /// </summary>
        protected override void agregarVariables()
        {
            base.agregarVariables();
            this.agregarRedGSM();
            this.agregarContactosTelefonicos();
            this.agregarAsociacionDeAlarmasConContactos();
        }
        /// <summary>
        /// Registers the web server, SIM and online-mode variables with their defaults, limits and
        /// value lists. The internal NroSim1 and NroSim2 bytes, 0x01 and 0x02, are the first
        /// parameter of the SIM read and write aliases and pick which SIM a frame refers to.
        /// </summary>
        private void agregarRedGSM()
        {
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSServerIp", true, "", "0.0.0.0", "Dirección IP", 15, TipoValidExpresion.IPv4);
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSServerDNS", true, "", "", "DNS", 64, TipoValidExpresion.Dns);
            // Port defaults to 5151 and is limited to 1024..65534. It is stored as UInt16, the
            // type manejador0x27 decodes with ToUInt16.
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSServerPort", true, "", (UInt16)5151,(UInt16)1024,(UInt16)65534, null, "Puerto", null, TipoValidExpresion.Ninguna);
            // Report period in minutes, default 1440, range 60..1440. The value list offers hour
            // multiples only; for example, 360 is shown as every 6 hours.
            VariableSimple varFreqReporte = this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSServerPeriodoReporte", true, "", (UInt16)1440, (UInt16)60, (UInt16)1440, null, "Período del reporte", null, TipoValidExpresion.Ninguna);
                varFreqReporte.agregarValorPosible((UInt16)60, "Cada 1 Hora");
                varFreqReporte.agregarValorPosible((UInt16)120, "Cada 2 Horas");
                varFreqReporte.agregarValorPosible((UInt16)180, "Cada 3 Horas");
                varFreqReporte.agregarValorPosible((UInt16)240, "Cada 4 Horas");
                varFreqReporte.agregarValorPosible((UInt16)360, "Cada 6 Horas");
                varFreqReporte.agregarValorPosible((UInt16)480, "Cada 8 Horas");
                varFreqReporte.agregarValorPosible((UInt16)720, "Cada 12 Horas");
                varFreqReporte.agregarValorPosible((UInt16)1440, "Cada 24 Horas");
            // Report time as five-character HH:MM text, default 06:00. Its Reloj24Horas type makes
            // ejecutarFuncion send it as two bytes, hour then minute.
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSServerHoraReporte", true, "", "06:00", "Hora del reporte", 5, TipoValidExpresion.Reloj24Horas);
            // Server connection attempts range 1..5, default 3. The following lines set: retry
            // wait 0..30 minutes, default 0; network attempts 1..4, default 3; server timeout
            // 15..90 s, default 30; network registration timeout 45..180 s, default 90.
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSServerIntentosConexion", true, "", 3, 1, 5, null, "Intentos de conexión al servidor", null, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSServerReintentosEspera", true, "minutos", 0, 0, 30, null, "Espera entre reintentos", null, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSRedIntentosConexion", true, "", 3, 1, 4, null, "Intentos de conexión a la red GPRS", null, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSServerTimeOut", true, "segundos", 30, 15, 90, null, "Tiempo de espera respuesta servidor", null, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Modem GPRS\\Web Server\\ModGPRSRedTimeOut", true, "segundos", 90, 45, 180, null, "Tiempo de espera de registro a la red", null, TipoValidExpresion.Ninguna);

            ((VariableSimple)this.agregarVariableInterna("Modem GPRS\\Interna\\NroSim1")).Dato = (Byte)0x01;
            // SIM 1 activation is a byte: 129 means Sí and 128 means No, default 128.
            // manejador0x25 reads the raw byte back at offset 2.
            VariableSimple siml = this.agregarVarSimple("Modem GPRS\\SIM 1\\ModGPRS_SIM1_ACT", true, "", (Byte)128, "Activado", null, TipoValidExpresion.Ninguna);
                siml.agregarValorPosible((Byte)129, "Sí");
                siml.agregarValorPosible((Byte)128, "No");
            // APN, user and password have declared lengths 48, 8 and 10, the same widths
            // manejador0x25 reads back.
            this.agregarVarSimple("Modem GPRS\\SIM 1\\ModGPRS_SIM1_APN", true, "", "", "APN", 48, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Modem GPRS\\SIM 1\\ModGPRS_SIM1_USERID", true, "", "", "Usuario", 8, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Modem GPRS\\SIM 1\\ModGPRS_SIM1_PASS", true, "", "", "Contraseña", 10, TipoValidExpresion.Ninguna);

            ((VariableSimple)this.agregarVariableInterna("Modem GPRS\\Interna\\NroSim2")).Dato = (Byte)0x02;
            VariableSimple sim2 = this.agregarVarSimple("Modem GPRS\\SIM 2\\ModGPRS_SIM2_ACT", true, "", (Byte)128, "Activado", null, TipoValidExpresion.Ninguna);
                sim2.agregarValorPosible((Byte)129, "Sí");
                sim2.agregarValorPosible((Byte)128, "No");
            this.agregarVarSimple("Modem GPRS\\SIM 2\\ModGPRS_SIM2_APN", true, "", "", "APN", 48, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Modem GPRS\\SIM 2\\ModGPRS_SIM2_USERID", true, "", "", "Usuario", 8, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Modem GPRS\\SIM 2\\ModGPRS_SIM2_PASS", true, "", "", "Contraseña", 10, TipoValidExpresion.Ninguna);
            
            // Online mode byte: 1 means Sí and 0 means No, default 0. It comes back at offset 71
            // of the modem reply.
            VariableSimple modGPRS = this.agregarVarSimple("Modem GPRS\\Modo Online\\ModGPRS_Modo", true, "", (Byte)0, "Siempre Conectado", null, TipoValidExpresion.Ninguna);
                modGPRS.agregarValorPosible((Byte)1, "Sí");
                modGPRS.agregarValorPosible((Byte)0, "No");
        }

        /// <summary>
        /// For each of the six alarms, registers three things: an internal AsigContAlarma variable
        /// that holds the packed block for writing, five boolean contact flags defaulting to false,
        /// and a 16-character comment. The _1 to _5 suffix is the contact number. The prefixes
        /// listed in sincronizarLecturaAsociacionDeContactos must match these names.
        /// </summary>
        protected virtual void agregarAsociacionDeAlarmasConContactos() {

            // The internal variable's AsigContAlarma type is what ejecutarFuncion uses to append
            // its byte array unchanged.
            this.agregarVariableInterna("Asignación de contactos a alarmas\\Interna\\Temperatura", TipoValidExpresion.AsigContAlarma);
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoTemp_1", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoTemp_2", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoTemp_3", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoTemp_4", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoTemp_5", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ComentarioTemp", true, "", "", "Al. Temperatura", 16);

            this.agregarVariableInterna("Asignación de contactos a alarmas\\Interna\\Presion_1", TipoValidExpresion.AsigContAlarma);
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres1_1", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres1_2", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres1_3", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres1_4", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres1_5", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ComentarioPres1", true, "", "", "Al. Presión 1", 16);
            
            this.agregarVariableInterna("Asignación de contactos a alarmas\\Interna\\Presion_2", TipoValidExpresion.AsigContAlarma);
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres2_1", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres2_2", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres2_3", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres2_4", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoPres2_5", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ComentarioPres2", true, "", "", "Al. Presión 2", 16);

            this.agregarVariableInterna("Asignación de contactos a alarmas\\Interna\\Nivel", TipoValidExpresion.AsigContAlarma);
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoNivel_1", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoNivel_2", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoNivel_3", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoNivel_4", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoNivel_5", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ComentarioNivel", true, "", "", "Al. Nivel", 16);

            this.agregarVariableInterna("Asignación de contactos a alarmas\\Interna\\EntDig_1", TipoValidExpresion.AsigContAlarma);
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig1_1", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig1_2", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig1_3", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig1_4", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig1_5", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ComentarioEntDig1", true, "", "", "Al. Ent. Digital 1", 16);
            
            this.agregarVariableInterna("Asignación de contactos a alarmas\\Interna\\EntDig_2", TipoValidExpresion.AsigContAlarma);
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig2_1", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig2_2", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig2_3", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig2_4", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ContactoEntDig2_5", true, "", false, "");
            this.agregarVarSimple("Asignación de contactos a alarmas\\Envío de SMS\\ComentarioEntDig2", true, "", "", "Al. Ent. Digital 2", 16);
        }

        /// <summary>
        /// Five contacts, each with a fixed number byte 1..5, a 20-character phone and a
        /// 32-character name.
        /// </summary>
        protected virtual void agregarContactosTelefonicos() {
            // The number byte is the one sent as the first parameter of the read and write aliases
            // to pick the contact.
            this.agregarVarSimple("Contactos telefónicos\\Contacto 1\\ContactNum1", false, "", (Byte)1, "Contacto");
            this.agregarVarSimple("Contactos telefónicos\\Contacto 2\\ContactNum2", false, "", (Byte)2, "Contacto");
            this.agregarVarSimple("Contactos telefónicos\\Contacto 3\\ContactNum3", false, "", (Byte)3, "Contacto");
            this.agregarVarSimple("Contactos telefónicos\\Contacto 4\\ContactNum4", false, "", (Byte)4, "Contacto");
            this.agregarVarSimple("Contactos telefónicos\\Contacto 5\\ContactNum5", false, "", (Byte)5, "Contacto");
            // Phone and name widths, 20 and 32, are the ASCII lengths manejador0x23 reads from a
            // contact reply.
            this.agregarVarSimple("Contactos telefónicos\\Contacto 1\\NroTelef1", true, "", "", "Nro. de Teléfono", 20);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 2\\NroTelef2", true, "", "", "Nro. de Teléfono", 20);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 3\\NroTelef3", true, "", "", "Nro. de Teléfono", 20);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 4\\NroTelef4", true, "", "", "Nro. de Teléfono", 20);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 5\\NroTelef5", true, "", "", "Nro. de Teléfono", 20);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 1\\NombreContacto1", true, "", "", "Nombre", 32);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 2\\NombreContacto2", true, "", "", "Nombre", 32);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 3\\NombreContacto3", true, "", "", "Nombre", 32);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 4\\NombreContacto4", true, "", "", "Nombre", 32);
            this.agregarVarSimple("Contactos telefónicos\\Contacto 5\\NombreContacto5", true, "", "", "Nombre", 32);
        }

        protected override bool manejador0x19(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x19(f, respuesta, c);
        }

        protected override bool manejador0x18(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x18(f, respuesta, c);
        }

        protected override bool manejador0x1C(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x1C(f, respuesta, c);
        }

        protected override bool manejador0x52(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x52(f, respuesta, c);
        }

        public override bool leerRegistrosHistoricosHorariosPorFecha(DateTime desde, DateTime hasta)
        {
            return base.leerRegistrosHistoricosHorariosPorFecha(desde, hasta);
        }

        public override bool leerRegistrosHistoricosDiariosPorFecha(DateTime desde, DateTime hasta)
        {
            return base.leerRegistrosHistoricosDiariosPorFecha(desde, hasta);
        }

        public override bool leerRegistrosHistoricosHorarios(Int16 desde, Int16 hasta)
        {
            return base.leerRegistrosHistoricosHorarios(desde, hasta);
        }

        public override bool leerRegistrosHistoricosDiarios(Int16 desde, Int16 hasta)
        {
            return base.leerRegistrosHistoricosDiarios(desde, hasta);
        }

        public override bool puedeEscribirPresionTemperatura(out string errorMsg)
        {
            return base.puedeEscribirPresionTemperatura(out errorMsg);
        }
        public override bool puedeEscribirMedidor(out string errorMsg)
        {
            return base.puedeEscribirMedidor(out errorMsg);
        }
        public override void forzarNormalizacion()
        {
            base.forzarNormalizacion();
        }
        public override void normalizarPorMetano()
        {
            base.normalizarPorMetano();
        }
        public override float noNormalizado()
        {
            return base.noNormalizado();
        }
        public override int traducirDiario(DateTime fecha)
        {
            return base.traducirDiario(fecha);
        }
        public override int traducirHorario(DateTime fecha)
        {
            return base.traducirHorario(fecha);
        }

        protected override void agregarConfiguraAlarmas()
        {
            base.agregarConfiguraAlarmas(); 
        }

        /// <summary>
        /// Registers the system variables that this model's configuration reply carries.
        /// manejador0x03 fills them, and agregarFuncionEscribirConfiguracion sends most of them
        /// back. The calls through this pass minimum and maximum values; the calls through base
        /// pass none.
        /// </summary>
        protected override void agregarCalculoSistema()
        {
            // Presicion is set per variable: 6 for both pressures, 2 for base temperature, 3 for
            // the meter factor and 1 for the pulse preset.
            this.agregarVarSimple("Cálculo y Sistema\\Condiciones Base\\Presión Base", true, "bar", null, 0.5, 2.0, null, "", null, TipoValidExpresion.Ninguna).Presicion = 6;
            this.agregarVarSimple("Cálculo y Sistema\\Condiciones Base\\Temperatura Base", true, "ºC", null, -10, 100, null, "", null, TipoValidExpresion.Ninguna).Presicion = 2;
            base.agregarVarSimple("Cálculo y Sistema\\Hora de Contrato\\Hora de Contrato", true, "horas", null, "", null, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Cálculo y Sistema\\Medidor\\Factor Medidor", true, "p/m³", null, 0, 0, new object[] { 0 }, "", null, TipoValidExpresion.Ninguna).Presicion = 3;
            base.agregarVarSimple("Cálculo y Sistema\\Medidor\\Preset de pulsos", true, "m³", null, "", null, TipoValidExpresion.Ninguna).Presicion = 1;
            base.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Administrador", true, "", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Operador", true, "", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Administrador local", true, "", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple("Cálculo y Sistema\\Contraseña\\Operador local", true, "", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple("Cálculo y Sistema\\ID\\Identificación", true, "", null, "", null, TipoValidExpresion.Ninguna);
            this.agregarVarSimple("Cálculo y Sistema\\Condiciones Base\\Presión Atmosférica", true, "bar", null, 0.5, 2.0, null, "", null, TipoValidExpresion.Ninguna).Presicion = 6;
            // Pulse input and Fpv method are single bytes with 0x00 and 0xFF as their two choices.
            // They come back at offsets 25 and 26 of the configuration reply.
            VariableSimple varPul = base.agregarVarSimple("Cálculo y Sistema\\Medidor\\Entrada de pulsos", true, "", null, "", null, TipoValidExpresion.Ninguna);
                varPul.agregarValorPosible((Byte)0x00, "Baja frecuencia");
                varPul.agregarValorPosible((Byte)0xFF, "Alta frecuencia");
            VariableSimple varMetFpv = base.agregarVarSimple("Cálculo y Sistema\\Calculo Fpv\\Método de Cálculo Fpv", true, "", null, "", null, TipoValidExpresion.Ninguna);
                varMetFpv.agregarValorPosible((Byte)0x00, "NX19");
                varMetFpv.agregarValorPosible((Byte)0xFF, "AGA8 DETALLADO");
            // Unit codes: pressure is 0..3 for bar, psi, kg/cm² and kPa; temperature is 0x00 or
            // 0x40; volume is 0x00 or 0x10. The configuration reply carries them at offsets 27
            // (pressure), 28 (volume) and 29 (temperature).
            VariableSimple varUnidP = base.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Presión", true, "", null, "", null, TipoValidExpresion.Ninguna);
                varUnidP.agregarValorPosible((Byte)0x00, "bar");
                varUnidP.agregarValorPosible((Byte)0x01, "psi");
                varUnidP.agregarValorPosible((Byte)0x02, "kg/cm²");
                varUnidP.agregarValorPosible((Byte)0x03, "kPa");
            VariableSimple varUnidT = base.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Temperatura", true, "", null, "", null, TipoValidExpresion.Ninguna);
                varUnidT.agregarValorPosible((Byte)0x00, "ºC");
                varUnidT.agregarValorPosible((Byte)0x40, "ºF");
            VariableSimple varUnidV = base.agregarVarSimple("Cálculo y Sistema\\Sistema Unidades\\Volumen", true, "", null, "", null, TipoValidExpresion.Ninguna);
                varUnidV.agregarValorPosible((Byte)0x00, "m³");
                varUnidV.agregarValorPosible((Byte)0x10, "pie³");
            // Product fields are filled from the configuration reply: serial as Int32 at 87, ID as
            // 16 characters at 91, firmware as 12 at 107, hardware as 12 at 119.
            base.agregarVarSimple("Cálculo y Sistema\\Producto\\Nro. Serie", false, "", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple("Cálculo y Sistema\\Producto\\ID", false, "", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple("Cálculo y Sistema\\Producto\\Versión Firmware", false, "", null, "", null, TipoValidExpresion.Ninguna);
            base.agregarVarSimple("Cálculo y Sistema\\Producto\\Versión de Hardware", false, "", null, "", null, TipoValidExpresion.Ninguna);
            
            ((VariableSimple)this.agregarVariableInterna("Cálculo y Sistema\\Interna\\SistemaUnidades")).Dato = (Byte)0x00;
            ((VariableSimple)this.agregarVariableInterna("Cálculo y Sistema\\Interna\\dummy")).Dato = (Byte)0x00;
        }

        /// <summary>
        /// Registers the daily and hourly histories with 16 named columns and their base units. It
        /// also registers the internal pointer, range and last-downloaded variables used when
        /// records are downloaded.
        /// </summary>
        protected override void agregarHistoricos()
        {
            this.agregarPunterosHistoricos();
            String[] nombreHistDiarios = new String[16] {"Registro", "Fecha y Hora", "Minutos de Flujo", "Pulsos/d",
                                                    "Presión Promedio", "Temperatura Promedio", "Volúmen Corregido",
                                                    "Volúmen Sin Corregir", "Volúmen Totalizado Corregido", "Volúmen Totalizado Sin Corregir",
                                                    "Fact. corrección total", "Fact. corrección presión",
                                                    "Fact. corrección temp.", "Factor Fpv2", "Tensión Bateria","Presión auxiliar"};
            // Units line up with the names by position. The two pressure columns use Bar, average
            // temperature uses Celcius, the four volumes use Metro3, and the rest use NoUnidad.
            Correctoras.src.core.Unidades.Unidad[] undHistDiarios = new Correctoras.src.core.Unidades.Unidad[16] {
                    new NoUnidad(), new NoUnidad(), new NoUnidad(), new NoUnidad(), new Bar(),
                    new Celcius(), new Metro3(), new Metro3(), new Metro3(), new Metro3(), new NoUnidad(), new NoUnidad(),
                    new NoUnidad(), new NoUnidad(), new NoUnidad(), new Bar()};
            agregarVariableHistorico("Históricos\\Diarios\\Diarios", CantidadRegHistDiarios, nombreHistDiarios);
            this.HistoricoDiarios.AsignarUnidadBase(undHistDiarios);
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_ultimo");


            // The fourth column name is changed to Pulsos/h before the hourly history is
            // registered, and the same units array is passed again.
            nombreHistDiarios[3] = "Pulsos/h";
            agregarVariableHistorico("Históricos\\Horarios\\Horarios", CantidadRegHistHorarios, nombreHistDiarios);
            this.HistoricoHorarios.AsignarUnidadBase(undHistDiarios);
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_desde");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_hasta");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_ultimo");

            this.agregarVariableInterna("Históricos\\Interna\\Ultimo registro horario descargado");
            this.agregarVariableInterna("Históricos\\Interna\\Ultimo registro diario descargado");
            
            
            this.agregarVariableInterna("Históricos\\Internas\\UltimosHorarios_Puntero_FechaHora");
            this.agregarVariableInterna("Históricos\\Internas\\UltimosDiarios_Puntero_FechaHora");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_desde_fecha");
            this.agregarVariableInterna("Históricos\\Internas\\Horarios_registro_hasta_fecha");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_desde_fecha");
            this.agregarVariableInterna("Históricos\\Internas\\Diarios_registro_hasta_fecha");
        }

        protected override void agregarActualesAcumuladosTotalizados()
        {
            base.agregarActualesAcumuladosTotalizados();
        }

        protected override void agregarDisplay()
        {
            base.agregarDisplay();
        }

        protected override void agregarCromatografia()
        {
            base.agregarCromatografia();
        }

        #endregion despues borrar
        #region solo para leer configuracion, bien predefinido
       
        /// <summary>
        /// Configuration read with no parameters, decoded by this class's manejador0x03.
        /// </summary>
        protected override void agregarFuncionLeerConfiguracion()
        {
            Funcion func = crearFuncion(Correctoras.src.core.Funciones.Funcion.LeerConfiguracion, 133);
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.LeerConfiguracion, new FuncionHandler(manejador0x03));
        }

        /// <summary>
        /// Configuration write. Parameter order is the frame layout and follows the fields
        /// manejador0x03 reads: base pressure, base temperature, contract hour, meter factor, pulse
        /// preset, atmospheric pressure, pulse-input byte, Fpv byte, the three unit bytes, ID and
        /// two passwords. The internal dummy byte (0) sits where the reply has the byte
        /// manejador0x03 skips at offset 78, so the two local passwords after it keep their
        /// position.
        /// </summary>
        protected override void agregarFuncionEscribirConfiguracion()
        {
            //agrego la funcion para escribir configuracion CVT
            Funcion func = crearFuncion(Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion, 3, 
                variable("Cálculo y Sistema", "Condiciones Base", "Presión Base"), variable("Cálculo y Sistema", "Condiciones Base", "Temperatura Base"), 
                variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato"), variable("Cálculo y Sistema", "Medidor", "Factor Medidor"), variable("Cálculo y Sistema", "Medidor", "Preset de pulsos"),
                 variable("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica"), variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos"), 
                 variable("Cálculo y Sistema", "Calculo Fpv", "Método de Cálculo Fpv"),
                 varUnidadDePresion, varUnidadDeVolumen, varUnidadDeTemperatura,
                 variable("Cálculo y Sistema", "ID", "Identificación"),
                 variable("Cálculo y Sistema", "Contraseña", "Administrador"),variable("Cálculo y Sistema", "Contraseña", "Operador"),
                 variable("Cálculo y Sistema", "Interna", "dummy"),variable("Cálculo y Sistema", "Contraseña", "Administrador local"),variable("Cálculo y Sistema", "Contraseña", "Operador local")
                );
            agregarFuncion(func);
            agregarManejadorFuncion(Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion, new FuncionHandler(manejador0x02));
        }
        
        #endregion solo para leer configuracion,bien predefinido
        #region do nothing
        
        protected override void agregarFuncionEscribirTotalizados()
        {
            base.agregarFuncionEscribirTotalizados();
        }

        protected override void agregarFuncionLeerActualesInstantaneos()
        {
            base.agregarFuncionLeerActualesInstantaneos();
        }

        protected override void agregarFuncionLeerVariablesDisplay()
        {
            base.agregarFuncionLeerVariablesDisplay();
        }

        protected override void agregarFuncionEscrituraVariablesDisplay()
        {
            base.agregarFuncionEscrituraVariablesDisplay();
        }

        protected override void agregarFuncionLeerConfiguraAlarmas()
        {
            base.agregarFuncionLeerConfiguraAlarmas();
        }

        protected override void agregarFuncionLeerCromatografia()
        {
            base.agregarFuncionLeerCromatografia();
        }
        
        protected override void agregarFuncionEscribirCromatografia()
        {
            base.agregarFuncionEscribirCromatografia();
        }
        #endregion do nothing
        #region descarga de grupos

        protected override void asignarDescargaEnvioGrupoCondicionBase()
        {
            base.asignarDescargaEnvioGrupoCondicionBase();
        }

        /// <summary>
        /// Ties each UI group to the function that reads it and, where writable, the function that
        /// writes it. The Cálculo y Sistema groups listed here all read through LeerConfiguracion,
        /// so one reply fills them together. Contact and SIM groups use alias numbers, which
        /// ejecutarFuncion rewrites to their shared wire function.
        /// </summary>
        protected override void asignarDescargaEnviarAGrupos()
        {
            //agrego grupos a la maquinola para que funcione la aceleracion de datos
            Grupo g1 = grupo("Cálculo y Sistema", "Condiciones Base");
            g1.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracion;
            g1.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion;

            Grupo g2 = grupo("Cálculo y Sistema", "Hora de Contrato");
            g2.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracion;
            g2.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion;

            Grupo g3 = grupo("Cálculo y Sistema", "Medidor");
            g3.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracion;
            g3.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion;
           
            Grupo g9 = grupo("Cálculo y Sistema", "Contraseña");
            g9.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracion;
            g9.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion;

            Grupo g10 = grupo("Cálculo y Sistema", "ID");
            g10.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracion;
            g10.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion;

            Grupo g13 = grupo("Cálculo y Sistema", "Calculo Fpv");
            g13.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracion;
            g13.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion;

            Grupo g16 = grupo("Cálculo y Sistema", "Interna");
            g16.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracion;
            g16.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion;
            
            Grupo g17 = grupo("Cálculo y Sistema", "Producto");
            g17.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracion;
            g17.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracion;

            // The calendar group reads and writes date and time through its own pair of functions,
            // separate from the configuration frame.
            Grupo g18 = grupo("Calendario", "Fecha y hora");
            g18.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerFechaYhora;
            g18.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.CambiarFechaYhora;

            Grupo g21 = grupo("Display", "Variables");
            g21.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerVariablesDisplay;
            g21.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirVariablesDisplay;

            // Actuales groups all read through LeerActuales. Only Totalizados also gets a write
            // function, EscribirTotalizadores.
            grupo("Actuales", "Instantáneos").FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerActuales;
            grupo("Actuales", "Acumulado Horario").FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerActuales;
            grupo("Actuales", "Acumulado Diario").FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerActuales;
            grupo("Actuales", "Acumulado Ayer").FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerActuales;

            Grupo g22 = grupo("Actuales", "Totalizados");
            g22.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerActuales;
            g22.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirTotalizadores;

            // Temperature and pressure calibration, ports, chromatography and alarm configuration
            // keep their own read and write pairs.
            Grupo g25 = grupo("Calibración", "Calibración Temperatura");
            g25.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerCalbTemp;
            g25.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirCalbTemp;

            Grupo g26 = grupo("Calibración", "Calibración Presión");
            g26.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerCalbPress;
            g26.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirCalbPress;

            Grupo g31 = grupo("Puertos", "Puerto Esclavo");
            g31.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracionPuertos;
            g31.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionPuertos;

            Grupo g39 = grupo("Composición de gas", "Cromatografía");
            g39.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerCromatografia;
            g39.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirCromatografia;

            Grupo g61 = grupo("Eventos y alarmas", "Configuración Alarmas");
            g61.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfigAlarmas;
            g61.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfigAlarmas;

            //nuevas funciones para representacion
            Grupo g62 = grupo("Contactos telefónicos", "Contacto 1");
            // Each contact group reads and writes through its own alias, so only that contact's
            // number, phone and name are in the frame.
            g62.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto1Red;
            g62.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed1;

            Grupo g62a = grupo("Contactos telefónicos", "Contacto 2");
            g62a.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto2Red;
            g62a.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed2;

            Grupo g62b = grupo("Contactos telefónicos", "Contacto 3");
            g62b.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto3Red;
            g62b.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed3;

            Grupo g62c = grupo("Contactos telefónicos", "Contacto 4");
            g62c.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto4Red;
            g62c.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed4;

            Grupo g62d = grupo("Contactos telefónicos", "Contacto 5");
            g62d.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerDatosDeContacto5Red;
            g62d.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirDatosDeContactoConfigSmsRed5;

            // Web Server and Modo Online share the modem functions because one reply and one write
            // carry the fields of both groups.
            Grupo gg = grupo("Modem GPRS", "Web Server");
            gg.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracionModemGPRS;
            gg.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionModemGPRS;
            
            Grupo gg2 = grupo("Modem GPRS", "Modo Online");
            gg2.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerConfiguracionModemGPRS;
            gg2.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionModemGPRS;

            // The SIM groups use the SIM 1 and SIM 2 aliases, whose first parameter is the SIM
            // number.
            Grupo gg3 = grupo("Modem GPRS", "SIM 1");
            gg3.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerDatosApn1Red;
            gg3.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirDatosApn1Red;

            Grupo gg4 = grupo("Modem GPRS", "SIM 2");
            gg4.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerDatosApn2Red;
            gg4.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirDatosApn2Red;

            // Reads use the raw 0x21 number. The write function's parameters are rebuilt from this
            // group's checkboxes and comments when it is sent.
            Grupo gg5 = grupo("Asignación de contactos a alarmas", "Envío de SMS");
            gg5.FuncionLectura = 0x21;
            gg5.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirConfiguracionAlarmasDeContactosRed;

            // Corrected and uncorrected digital outputs and the two auxiliary pressure groups each
            // get their own read and write pair.
            Grupo g50 = grupo("Salidas Digitales", "Corregido");
            g50.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerSalidasDigitales;
            g50.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirSalidasDigitales;

            Grupo g51 = grupo("Salidas Digitales", "No corregido");
            g51.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerSalidasDigitalesNO;
            g51.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirSalidasDigitalesNO;

            Grupo g52 = grupo("Presión Auxiliar", "Cero y span");
            g52.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerCalbPressAux;
            g52.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirCalbPressAux;

            Grupo g53 = grupo("Presión Auxiliar", "Calib. Presión Auxiliar");
            g53.FuncionLectura = Correctoras.src.core.Funciones.Funcion.LeerPresAux;
            g53.FuncionEscritura = Correctoras.src.core.Funciones.Funcion.EscribirPresAux;


        }

        #endregion descarga grupos
        #region agrego an y subtotalizados
    
        protected override void confeccionarTotalizados(Reporte r)
        {
            base.confeccionarTotalizados(r);
        }

        protected override string estadoVariableAlarma(Byte p)
        {
            return base.estadoVariableAlarma(p);
        }
        #endregion agrego an y subtotalizados
        #region  unknow, eliminar o adaptar 

        public override Reporte reporteAuditable()
        {
            return base.reporteAuditable();
        }

        protected override void confeccionarPrimeraSeccion(Reporte r)
        {
            base.confeccionarPrimeraSeccion(r);
        }

        protected override void confeccionarVariableDisplay(Reporte r)
        {
            base.confeccionarVariableDisplay(r);
        }

        protected override void confeccionarAlarmas(Reporte r)
        {
            base.confeccionarAlarmas(r);
        }

        #endregion unknow, eliminar o adaptar 
        #region manejadores comandos RTU

        /// <summary>
        /// Reply handler for EscribirConfiguracion, as registered in
        /// agregarFuncionEscribirConfiguracion; decoding is left to the base.
        /// </summary>
        protected override bool manejador0x02(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x02(f, respuesta, c);
        }

        /// <summary>
        /// Decodes the configuration reply at fixed offsets; byte 0 is the function number. Six
        /// 4-byte floats start at offset 1 and five single bytes run from 25 to 29. Then come the
        /// 32-character ID at 30, two 8-character passwords at 62 and 70, and a skipped byte at 78.
        /// Three Int32 values sit at 79, 83 and 87, then ID, firmware and hardware text of 16, 12
        /// and 12 characters at 91, 107 and 119. The last byte read is 130, so a shorter reply
        /// makes a read throw.
        /// </summary>
        protected override bool manejador0x03(byte f, byte[] respuesta, Correctora c)
        {
            int offset = 0;
            offset++;
            VariableSimple varAux;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Base");
            // BitConverter reads in the host's byte order; on a little-endian host the low byte of
            // each float comes first in the reply.
            varAux.Dato = BitConverter.ToSingle(respuesta, offset);
            varAux.sincronizar();
            offset += 4;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Temperatura Base");
            varAux.Dato = BitConverter.ToSingle(respuesta, offset);
            varAux.sincronizar();
            offset += 4;////hora de contrato
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Hora de Contrato", "Hora de Contrato");
            varAux.Dato = BitConverter.ToSingle(respuesta, offset);
            varAux.sincronizar();
            offset += 4;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Factor Medidor");
            varAux.Dato = BitConverter.ToSingle(respuesta, offset);
            varAux.sincronizar();
            offset += 4;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Preset de pulsos");
            varAux.Dato = BitConverter.ToSingle(respuesta, offset);
            varAux.sincronizar();
            offset += 4;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica");
            varAux.Dato = BitConverter.ToSingle(respuesta, offset);
            varAux.sincronizar();
            offset += 4;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Medidor", "Entrada de pulsos");
            varAux.Dato = respuesta[offset];
            varAux.sincronizar();
            offset += 1;
            // The Fpv method and the three unit codes are assigned through properties, and the
            // variables behind them are synchronized after each assignment.
            this.MetodoCalculoFpv = respuesta[offset];
            this.varMetodoDeCalculoFpv.sincronizar();
            offset += 1;
            this.UnidadesDePresion = respuesta[offset];
            this.varUnidadDePresion.sincronizar();
            offset += 1;
            this.UnidadesDeVolumen = respuesta[offset];
            this.varUnidadDeVolumen.sincronizar();
            offset += 1;
            this.UnidadesDeTemperatura = respuesta[offset];
            this.varUnidadDeTemperatura.sincronizar();
            offset += 1;
            // configUnidades runs only after all three unit codes are stored, so it sees the
            // complete set from this reply.
            configUnidades();
            this.bloquearEdicionVariablesCroma();
            ////////////////////////////////////////////
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "ID", "Identificación");
            // Text fields are read as ASCII with nulls replaced by spaces, so padding comes back
            // as trailing spaces, not trimmed.
            varAux.Dato = Encoding.ASCII.GetString(respuesta, offset, 32);
            varAux.Dato = varAux.Dato.ToString().Replace('\0', ' ');
            varAux.sincronizar();
            offset += 32;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Administrador");
            varAux.Dato = Encoding.ASCII.GetString(respuesta, offset, 8);
            varAux.Dato = varAux.Dato.ToString().Replace('\0', ' ');
            varAux.sincronizar();
            offset += 8;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Operador");
            varAux.Dato = Encoding.ASCII.GetString(respuesta, offset, 8);
            varAux.Dato = varAux.Dato.ToString().Replace('\0', ' ');
            varAux.sincronizar();
            offset += 8;
            // The byte at 78 is not decoded. SistemaUnidades is reset to 0 without sincronizar,
            // and the offset moves past that byte.
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Interna", "SistemaUnidades");
            varAux.Dato = (Byte)0x00;
            offset += 1;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Administrador local");
            // The local passwords are Int32 values, which is why PasswordAdminLocal and
            // PasswordOperadorLocal cast Dato to int.
            varAux.Dato = BitConverter.ToInt32(respuesta, offset);
            varAux.sincronizar();
            offset += 4;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Contraseña", "Operador local");
            varAux.Dato = BitConverter.ToInt32(respuesta, offset);
            varAux.sincronizar();
            offset += 4;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Producto", "Nro. Serie");
            varAux.Dato = BitConverter.ToInt32(respuesta, offset);
            varAux.sincronizar();
            offset += 4;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Producto", "ID");
            varAux.Dato = Encoding.ASCII.GetString(respuesta, offset, 16);
            varAux.Dato = varAux.Dato.ToString().Replace('\0', ' ');
            varAux.sincronizar();
            offset += 16;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Producto", "Versión Firmware");
            varAux.Dato = Encoding.ASCII.GetString(respuesta, offset, 12);
            varAux.Dato = varAux.Dato.ToString().Replace('\0', ' ');
            varAux.sincronizar();
            offset += 12;
            varAux = (VariableSimple)this.variable("Cálculo y Sistema", "Producto", "Versión de Hardware");
            varAux.Dato = Encoding.ASCII.GetString(respuesta, offset, 12);
            varAux.Dato = varAux.Dato.ToString().Replace('\0', ' ');
            varAux.sincronizar();
            // Returning true marks the request finished once every field has been decoded.
            return true;
        }

        protected override bool manejador0x05(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x05(f, respuesta, c);
        }

        protected override bool manejador0x06(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x06(f, respuesta, c);
        }

        protected override bool manejador0x2C(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x2C(f, respuesta, c);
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

        protected override bool manejador0x0A(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0A(f, respuesta, c);
        }

        protected override bool manejador0x0B(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x0B(f, respuesta, c);
        }

        protected override bool manejador0x42(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x42(f, respuesta, c);
        }

        protected override bool manejador0x51(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x51(f, respuesta, c);
        }

        protected override bool manejador0x30(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x30(f, respuesta, c);
        }

        protected override bool manejador0x31(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x31(f, respuesta, c);
        }

        protected override List<object> tomarEntradaHistorico(int registro, byte[] respuesta, ref int offset)
        {
            return base.tomarEntradaHistorico(registro, respuesta, ref offset);
        }

        protected override bool manejador0x1F(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x1F(f, respuesta, c);
        }

        protected override bool manejador0x1E(byte f, byte[] respuesta, Correctora c)
        {
            return base.manejador0x1E(f, respuesta, c);
        }
        /// <summary>
        /// Reply handler for the alarm-association write. Nothing is decoded, and any reply counts
        /// as final.
        /// </summary>
        protected virtual bool manejador0x20(byte f, byte[] respuesta, Correctora c) {
            return true;
        }
        /// <summary>
        /// Decodes the alarm-association read. The five contacts are built from the current name
        /// and phone variables, not from this reply, so they reflect the last contact reads. Six
        /// ContactoAlarma entries, numbered 0 to 5 with their channel labels, are created fresh on
        /// each call. Each block of the reply marks the flags and comment of the alarm it names,
        /// and the lists are then passed to OnAlarmaAsociacionChange.
        /// </summary>
        protected virtual bool manejador0x21(byte f, byte[] respuesta, Correctora c){
            List<ContactoAlarma> contactoAlarmas =new List<ContactoAlarma>();
            List<Contacto> contactos = new List<Contacto>();
            contactos.Add(new Contacto() { Numero = 1,
                Nombre = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 1", "NombreContacto1")).Dato.ToString(),
                Teelefono = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 1", "NroTelef1")).Dato.ToString()
            });
            contactos.Add(new Contacto() { Numero = 2,
                Nombre = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 2", "NombreContacto2")).Dato.ToString(),
                Teelefono = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 2", "NroTelef2")).Dato.ToString()
            });
            contactos.Add(new Contacto() { Numero = 3,
                Nombre = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 3", "NombreContacto3")).Dato.ToString(),
                Teelefono = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 3", "NroTelef3")).Dato.ToString()
            });
            contactos.Add(new Contacto() { Numero = 4,
                Nombre = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 4", "NombreContacto4")).Dato.ToString(),
                Teelefono = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 4", "NroTelef4")).Dato.ToString()
            });
            contactos.Add(new Contacto() { Numero = 5,
                Nombre = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 5", "NombreContacto5")).Dato.ToString(),
                Teelefono = ((VariableSimple)this.variable("Contactos telefónicos", "Contacto 5", "NroTelef5")).Dato.ToString()
            });


            // The Numero values 0 to 5 equal the index byte each block carries, which is how a
            // block finds its entry.
            ContactoAlarma ct0 = new ContactoAlarma() { Numero = 0 ,Canal="Al Temperatura"};
            contactoAlarmas.Add(ct0);
            ContactoAlarma ct1 = new ContactoAlarma() { Numero = 1 ,Canal="Al Presión 1"};
            contactoAlarmas.Add(ct1);
            ContactoAlarma ct2 = new ContactoAlarma() { Numero = 2 ,Canal="Al Presión 2"};
            contactoAlarmas.Add(ct2);
            ContactoAlarma ct3 = new ContactoAlarma() { Numero = 3 ,Canal="Al Nivel"};
            contactoAlarmas.Add(ct3);
            ContactoAlarma ct4 = new ContactoAlarma() { Numero = 4 ,Canal="Al Ent. Digital 1"};
            contactoAlarmas.Add(ct4);
            ContactoAlarma ct5 = new ContactoAlarma() { Numero = 5, Canal = "Al Ent. Digital 2" };
            contactoAlarmas.Add(ct5);
            // Blocks start at offsets 1, 23, 45, 67, 89 and 111, each 22 bytes long, so the last
            // one ends at byte 132. A block is routed by the index byte it carries, not by its
            // position in the reply.
            int offset = 1;
            sincronizarLecturaAsociacionDeContactos(respuesta,offset,ref contactoAlarmas);
            offset += 22;
            sincronizarLecturaAsociacionDeContactos(respuesta,offset,ref contactoAlarmas);
            offset += 22;
            sincronizarLecturaAsociacionDeContactos(respuesta,offset,ref contactoAlarmas);
            offset += 22;
            sincronizarLecturaAsociacionDeContactos(respuesta,offset,ref contactoAlarmas);
            offset += 22;
            sincronizarLecturaAsociacionDeContactos(respuesta,offset,ref contactoAlarmas);
            offset += 22;
            sincronizarLecturaAsociacionDeContactos(respuesta, offset, ref contactoAlarmas);

            // The event fires only when a handler is attached. The lists are built either way, and
            // the variables have already been synchronized.
            if (OnAlarmaAsociacionChange != null)
                OnAlarmaAsociacionChange(contactoAlarmas, contactos);

            
            
            return true;
        }
        /// <summary>
        /// Decodes one 22-byte block: an index byte, five contact-number bytes and 16 comment
        /// bytes. For index 0..5, that alarm's five checkboxes are cleared, then set for each
        /// contact number 1..5 in the block. A contact absent from the block ends unchecked, and
        /// other bytes such as 0 are ignored. Example: 00 02 05 00 00 00 checks ContactoTemp_2 and
        /// ContactoTemp_5 and sets Contacto2 and Contacto5 on entry 0. An index of 6 or more
        /// changes nothing.
        /// </summary>
        private void sincronizarLecturaAsociacionDeContactos(byte[] respuesta, int offset, ref List<ContactoAlarma> alarmas) { 

            //lo primero es el nro de alarma que viene en el primer byte
            byte nroAlarma = respuesta[offset];
            //luego tenemos 5 bytes con los numeros de contacto asignados
            byte[] contactosAsignados = new byte[5];
            //luego tenemos el comentario, de 16 bytes, guardados en otro vector
            byte[] comentario = new byte[16];
            // Offsets within the block: index at +0, contacts at +1 to +5, comment at +6 to +21.
            offset += 1;
            Array.Copy(respuesta, offset, contactosAsignados, 0, 5);
            offset += 5;
            Array.Copy(respuesta, offset, comentario, 0, 16);
            //se limpian las asignaciones previas antes de marcar las recibidas
            string[] prefijos = { "ContactoTemp_", "ContactoPres1_", "ContactoPres2_", "ContactoNivel_", "ContactoEntDig1_", "ContactoEntDig2_" };
            // Clearing runs only for a valid index, because prefijos[nroAlarma] is out of range
            // from 6 upward.
            if (nroAlarma < prefijos.Length)
            {
                for (int i = 1; i <= 5; i++)
                {
                    VariableSimple vc = this.variableSimple("Asignación de contactos a alarmas", "Envío de SMS", prefijos[nroAlarma] + i);
                    vc.Dato = false;
                    vc.sincronizar();
                }
            }
            // Each case sets the same flags the clearing loop reset, using the alarm's own name
            // prefix, and mirrors them on the ContactoAlarma entry with the same number.
            switch (nroAlarma)
            { 
                case 0:
                    // A contact number repeated in the block sets the same flag twice and has no
                    // further effect.
                    foreach(byte nr in contactosAsignados){
                        switch(nr){
                            case 0x01: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_1")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_1")).sincronizar();
                                // FirstOrDefault finds the entry manejador0x21 created for this
                                // index. In a list without that entry it returns null and the
                                // assignment throws.
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x00)).Contacto1 = true;
                                break;
                            case 0x02: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_2")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_2")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x00)).Contacto2 = true;
                                break;
                            case 0x03: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_3")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_3")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x00)).Contacto3 = true;
                                break;
                            case 0x04: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_4")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_4")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x00)).Contacto4 = true;
                                break;
                            case 0x05: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_5")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_5")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x00)).Contacto5 = true;
                                break;
                        }
                    }
                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioTemp")).Dato = System.Text.Encoding.ASCII.GetString(comentario, 0, 16);
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioTemp")).sincronizar();
                                // The comment is decoded as 16 ASCII bytes with nulls kept.
                                // mapearEscAsignacionDeContactos turns those nulls into spaces
                                // when the block is written back.
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x00)).Comentario = ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioTemp")).Dato.ToString();
                    break;
                // Cases 1 to 5 repeat case 0 for pressure 1, pressure 2, level and the two digital
                // inputs, each with its own prefix and comment variable.
                case 1:
                    foreach(byte nr in contactosAsignados){
                        switch(nr){
                            case 0x01: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_1")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_1")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x01)).Contacto1 = true; break;
                            case 0x02: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_2")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_2")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x01)).Contacto2 = true; break;
                            case 0x03: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_3")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_3")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x01)).Contacto3 = true; break;
                            case 0x04: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_4")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_4")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x01)).Contacto4 = true; break;
                            case 0x05: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_5")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_5")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x01)).Contacto5 = true; break;
                        }
                    }
                    
                    
                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres1")).Dato = System.Text.Encoding.ASCII.GetString(comentario, 0, 16);
                                                        ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres1")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x01)).Comentario = ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres1")).Dato.ToString();
                    break;
                case 2:
                    foreach(byte nr in contactosAsignados){
                        switch(nr){
                            case 0x01: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_1")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_1")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x02)).Contacto1 = true; break;
                            case 0x02: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_2")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_2")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x02)).Contacto2 = true; break;
                            case 0x03: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_3")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_3")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x02)).Contacto3 = true; break;
                            case 0x04: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_4")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_4")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x02)).Contacto4 = true; break;
                            case 0x05: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_5")).Dato=true;
                                                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_5")).sincronizar();
                                                            alarmas.FirstOrDefault(a => a.Numero.Equals(0x02)).Contacto5 = true; break;
                        }
                    }
                    
                    
                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres2")).Dato = System.Text.Encoding.ASCII.GetString(comentario, 0, 16);
                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres2")).sincronizar();
                    alarmas.FirstOrDefault(a => a.Numero.Equals(0x02)).Comentario = ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres2")).Dato.ToString();
                    break;
                case 3:
                    foreach(byte nr in contactosAsignados){
                        switch(nr){
                            case 0x01: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_1")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_1")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x03)).Contacto1 = true; break;
                            case 0x02: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_2")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_2")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x03)).Contacto2 = true; break;
                            case 0x03: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_3")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_3")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x03)).Contacto3 = true; break;
                            case 0x04: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_4")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_4")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x03)).Contacto4 = true; break;
                            case 0x05: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_5")).Dato=true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_5")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x03)).Contacto5 = true; break;
                        }
                    }
                    
                    
                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioNivel")).Dato = System.Text.Encoding.ASCII.GetString(comentario, 0, 16);
                            ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioNivel")).sincronizar();
                    alarmas.FirstOrDefault(a => a.Numero.Equals(0x03)).Comentario = ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioNivel")).Dato.ToString();
                    break;
                case 4:
                    foreach (byte nr in contactosAsignados)
                    {
                        switch (nr)
                        {
                            case 0x01: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_1")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_1")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x04)).Contacto1 = true;
                                break;
                            case 0x02: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_2")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_2")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x04)).Contacto2 = true;
                                break;
                            case 0x03: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_3")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_3")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x04)).Contacto3 = true;
                                break;
                            case 0x04: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_4")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_4")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x04)).Contacto4 = true;
                                break;
                            case 0x05: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_5")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_5")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x04)).Contacto5 = true;
                                break;
                        }
                    }


                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig1")).Dato = System.Text.Encoding.ASCII.GetString(comentario, 0, 16);
                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig1")).sincronizar();
                    alarmas.FirstOrDefault(a => a.Numero.Equals(0x04)).Comentario = ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig1")).Dato.ToString();
                    break;
                case 5:
                    foreach (byte nr in contactosAsignados)
                    {
                        switch (nr)
                        {
                            case 0x01: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_1")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_1")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x05)).Contacto1 = true;
                                break;
                            case 0x02: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_2")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_2")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x05)).Contacto2 = true;
                                break;
                            case 0x03: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_3")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_3")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x05)).Contacto3 = true;
                                break;
                            case 0x04: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_4")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_4")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x05)).Contacto4 = true;
                                break;
                            case 0x05: ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_5")).Dato = true;
                                ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_5")).sincronizar();
                                alarmas.FirstOrDefault(a => a.Numero.Equals(0x05)).Contacto5 = true;
                                break;
                        }
                    }


                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig2")).Dato = System.Text.Encoding.ASCII.GetString(comentario, 0, 16);
                    ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig2")).sincronizar();
                    alarmas.FirstOrDefault(a => a.Numero.Equals(0x05)).Comentario = ((VariableSimple)this.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig2")).Dato.ToString();
                    break;
            }
        }
        /// <summary>
        /// Contact-write reply handler. Nothing is decoded, and any reply counts as final.
        /// </summary>
        protected virtual bool manejador0x22(byte f, byte[] respuesta, Correctora c){
            return true;
        }
        /// <summary>
        /// Decodes a contact reply. Byte 1 is the contact number and is stored as ContactNum. Then
        /// come 20 ASCII bytes of phone from offset 2 and 32 bytes of name from offset 22, nulls
        /// turned into spaces. Bytes up to 53 are read.
        /// </summary>
        protected virtual bool manejador0x23(byte f, byte[] respuesta, Correctora c){
            int offset = 0;
            // A contact number outside 1..5 leaves every variable untouched, and the handler still
            // returns true.
            switch(respuesta[1]){ 
                case 1:
                    VariableSimple vMan = (VariableSimple)this.variable("Contactos telefónicos","Contacto 1","ContactNum1");
                    offset += 1;
                    // The stored ContactNum is the byte at index 1, the same byte the switch chose
                    // the case by.
                    vMan.Dato = respuesta[offset];
                    vMan.sincronizar();
                    offset += 1;
                    vMan = (VariableSimple)this.variable("Contactos telefónicos","Contacto 1","NroTelef1");
                    vMan.Dato = Encoding.ASCII.GetString(respuesta, offset, 20);
                    vMan.Dato = vMan.Dato.ToString().Replace('\0', ' ');
                    vMan.sincronizar();
                    offset += 20;
                    vMan = (VariableSimple)this.variable("Contactos telefónicos","Contacto 1","NombreContacto1");
                    vMan.Dato = Encoding.ASCII.GetString(respuesta, offset, 32);
                    vMan.Dato = vMan.Dato.ToString().Replace('\0', ' ');
                    vMan.sincronizar();
                    break;
                case 2:
                    VariableSimple vMan2 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 2","ContactNum2");
                    offset += 1;
                    vMan2.Dato = respuesta[offset];
                    vMan2.sincronizar();
                    offset += 1;
                    vMan2 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 2","NroTelef2");
                    vMan2.Dato = Encoding.ASCII.GetString(respuesta, offset, 20);
                    vMan2.Dato = vMan2.Dato.ToString().Replace('\0', ' ');
                    vMan2.sincronizar();
                    offset += 20;
                    vMan2 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 2","NombreContacto2");
                    vMan2.Dato = Encoding.ASCII.GetString(respuesta, offset, 32);
                    vMan2.Dato = vMan2.Dato.ToString().Replace('\0', ' ');
                    vMan2.sincronizar();
                    break;
                case 3:
                    VariableSimple vMan3 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 3","ContactNum3");
                    offset += 1;
                    vMan3.Dato = respuesta[offset];
                    vMan3.sincronizar();
                    offset += 1;
                    vMan3 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 3","NroTelef3");
                    vMan3.Dato = Encoding.ASCII.GetString(respuesta, offset, 20);
                    vMan3.Dato = vMan3.Dato.ToString().Replace('\0', ' ');
                    vMan3.sincronizar();
                    offset += 20;
                    vMan3 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 3","NombreContacto3");
                    vMan3.Dato = Encoding.ASCII.GetString(respuesta, offset, 32);
                    vMan3.Dato = vMan3.Dato.ToString().Replace('\0', ' ');
                    vMan3.sincronizar();
                    break;
                case 4:
                    VariableSimple vMan4 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 4","ContactNum4");
                    offset += 1;
                    vMan4.Dato = respuesta[offset];
                    vMan4.sincronizar();
                    offset += 1;
                    vMan4 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 4","NroTelef4");
                    vMan4.Dato = Encoding.ASCII.GetString(respuesta, offset, 20);
                    vMan4.Dato = vMan4.Dato.ToString().Replace('\0', ' ');
                    vMan4.sincronizar();
                    offset += 20;
                    vMan4 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 4","NombreContacto4");
                    vMan4.Dato = Encoding.ASCII.GetString(respuesta, offset, 32);
                    vMan4.Dato = vMan4.Dato.ToString().Replace('\0', ' ');
                    vMan4.sincronizar();
                    break;
                case 5:
                    VariableSimple vMan5 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 5","ContactNum5");
                    offset += 1;
                    vMan5.Dato = respuesta[offset];
                    vMan5.sincronizar();
                    offset += 1;
                    vMan5 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 5","NroTelef5");
                    vMan5.Dato = Encoding.ASCII.GetString(respuesta, offset, 20);
                    vMan5.Dato = vMan5.Dato.ToString().Replace('\0', ' ');
                    vMan5.sincronizar();
                    offset += 20;
                    vMan5 = (VariableSimple)this.variable("Contactos telefónicos","Contacto 5","NombreContacto5");
                    vMan5.Dato = Encoding.ASCII.GetString(respuesta, offset, 32);
                    vMan5.Dato = vMan5.Dato.ToString().Replace('\0', ' ');
                    vMan5.sincronizar();
                    break;
            }
            return true;
        }
        /// <summary>
        /// SIM-write reply handler. Nothing is decoded, and any reply counts as final.
        /// </summary>
        protected virtual bool manejador0x24(byte f, byte[] respuesta, Correctora c){
            return true;
        }
        /// <summary>
        /// Decodes a SIM reply. Byte 1 is the SIM number and selects the SIM 1 or SIM 2 variables.
        /// The activation byte is at 2, the APN is 48 bytes from 3, the user 8 bytes from 51 and
        /// the password 10 bytes from 59, so bytes up to 68 are read. Any other SIM number changes
        /// nothing, and the handler still returns true.
        /// </summary>
        protected virtual bool manejador0x25(byte f, byte[] respuesta, Correctora c){
            int offset = 0;
            switch(respuesta[1]){ 
                case 1:
                    VariableSimple vMan = (VariableSimple)this.variable("Modem GPRS","SIM 1","ModGPRS_SIM1_ACT");
                    // offset moves by 2 to pass both the function number and the SIM number.
                    offset += 2;
                    vMan.Dato = respuesta[offset];
                    vMan.sincronizar();
                    offset += 1;
                    vMan = (VariableSimple)this.variable("Modem GPRS","SIM 1","ModGPRS_SIM1_APN");
                    vMan.Dato = Encoding.ASCII.GetString(respuesta, offset, 48);
                    vMan.Dato = vMan.Dato.ToString().Replace('\0', ' ');
                    vMan.sincronizar();
                    offset += 48;
                    vMan = (VariableSimple)this.variable("Modem GPRS","SIM 1","ModGPRS_SIM1_USERID");
                    vMan.Dato = Encoding.ASCII.GetString(respuesta, offset, 8);
                    vMan.Dato = vMan.Dato.ToString().Replace('\0', ' ');
                    vMan.sincronizar();
                    offset += 8;
                    vMan = (VariableSimple)this.variable("Modem GPRS","SIM 1","ModGPRS_SIM1_PASS");
                    vMan.Dato = Encoding.ASCII.GetString(respuesta, offset, 10);
                    vMan.Dato = vMan.Dato.ToString().Replace('\0', ' ');
                    vMan.sincronizar();
                    break;
                case 2:
                    VariableSimple vMan2 = (VariableSimple)this.variable("Modem GPRS","SIM 2","ModGPRS_SIM2_ACT");
                    offset += 2;
                    vMan2.Dato = respuesta[offset];
                    vMan2.sincronizar();
                    offset += 1;
                    vMan2 = (VariableSimple)this.variable("Modem GPRS","SIM 2","ModGPRS_SIM2_APN");
                    vMan2.Dato = Encoding.ASCII.GetString(respuesta, offset, 48);
                    vMan2.Dato = vMan2.Dato.ToString().Replace('\0', ' ');
                    vMan2.sincronizar();
                    offset += 48;
                    vMan2 = (VariableSimple)this.variable("Modem GPRS","SIM 2","ModGPRS_SIM2_USERID");
                    vMan2.Dato = Encoding.ASCII.GetString(respuesta, offset, 8);
                    vMan2.Dato = vMan2.Dato.ToString().Replace('\0', ' ');
                    vMan2.sincronizar();
                    offset += 8;
                    vMan2 = (VariableSimple)this.variable("Modem GPRS","SIM 2","ModGPRS_SIM2_PASS");
                    vMan2.Dato = Encoding.ASCII.GetString(respuesta, offset, 10);
                    vMan2.Dato = vMan2.Dato.ToString().Replace('\0', ' ');
                    vMan2.sincronizar();
                    break;
            }
            return true;
        }
        /// <summary>
        /// Modem-write reply handler. Nothing is decoded, and any reply counts as final.
        /// </summary>
        protected virtual bool manejador0x26(byte f, byte[] respuesta, Correctora c){
            return true;
        }
        /// <summary>
        /// Decodes the modem reply in the order the modem write sends its fields. IP is at 1 to 4,
        /// the DNS name at 5 to 68, the port at 69 and online mode at 71. The report period is at
        /// 72, the report hour and minute at 74 and 75. Retry wait is at 76, server attempts at 77
        /// and network attempts at 78. The network timeout is an Int16 at 79, and the server
        /// timeout is at 81, the last byte read.
        /// </summary>
        protected virtual bool manejador0x27(byte f, byte[] respuesta, Correctora c){
            int offset = 0;
            
                    VariableSimple vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSServerIp");
                    offset += 1;
                    // The four IP bytes are joined as dotted decimal, so C0 A8 01 0A gives
                    // 192.168.1.10. ejecutarFuncion splits this form back into bytes on write.
                    vMan.Dato = String.Format("{0}.{1}.{2}.{3}",respuesta[offset], respuesta[offset+1],respuesta[offset+2],respuesta[offset+3]);
                    vMan.sincronizar();
                    offset += 4;
                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSServerDNS");
                    vMan.Dato = Encoding.ASCII.GetString(respuesta, offset, 64);
                    vMan.Dato = vMan.Dato.ToString().Replace('\0', ' ');
                    vMan.sincronizar();
                    offset += 64;
                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSServerPort");
                    // Port and report period are two-byte unsigned values read in host byte order.
                    vMan.Dato = System.BitConverter.ToUInt16(respuesta,offset);
                    vMan.sincronizar();
                    offset += 2;
                    vMan = (VariableSimple)this.variable("Modem GPRS","Modo Online","ModGPRS_Modo");
                    vMan.Dato = respuesta[offset];
                    vMan.sincronizar();
                    offset += 1;
                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSServerPeriodoReporte");
                    vMan.Dato = System.BitConverter.ToUInt16(respuesta,offset);
                    vMan.sincronizar();
                    offset += 2;
                    String h1 = ""; String h2 = "";
                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSServerHoraReporte");
                    h1 = respuesta[offset].ToString();
                    offset += 1;
                    h2 = respuesta[offset].ToString();
                    // Hour and minute are zero-padded to two digits, so bytes 6 and 0 give 06:00,
                    // the HH:MM form the Reloj24Horas encoding splits again on write.
                    vMan.Dato = String.Format("{0}:{1}",h1.PadLeft(2,'0'),h2.PadLeft(2,'0'));
                    vMan.sincronizar();
                    offset += 1;
                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSServerReintentosEspera");
                    vMan.Dato = respuesta[offset];
                    vMan.sincronizar();
                    offset += 1;
                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSServerIntentosConexion");
                    vMan.Dato = respuesta[offset];
                    vMan.sincronizar();
                    offset += 1;
                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSRedIntentosConexion");
                    vMan.Dato = respuesta[offset];
                    vMan.sincronizar();
                    offset += 1;

                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSRedTimeOut");
                    // The network timeout takes two bytes as an Int16; the server timeout after it
                    // takes one.
                    vMan.Dato = System.BitConverter.ToInt16(respuesta,offset);
                    vMan.sincronizar();
                    offset += 2; 

                    vMan = (VariableSimple)this.variable("Modem GPRS","Web Server","ModGPRSServerTimeOut");
                    // Returning true after the last field marks the modem read finished for
                    // FinalFuncion.
                    vMan.Dato = respuesta[offset];
                    vMan.sincronizar();
                    offset += 1;
            return true;
        }
        #endregion manejadores comandos RTU
    }
}
