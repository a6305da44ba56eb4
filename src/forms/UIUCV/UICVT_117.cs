/*
 * Provides the Windows Forms screen for a CVT_117 device, built on UIUCV_117_Ver02, which creates
 * the device model and attaches UI callbacks to it by numbered function. Each callback runs before
 * or after its function executes: the "before" ones set status text, and the "after" ones check
 * the reply and refresh the groups, tree and menu. On top of the base form it adds phone contacts,
 * SIM/APN and modem settings, and an alarm-to-contact grid that the model's
 * OnAlarmaAsociacionChange event fills and that antesDeEscribirAsociacionDeAlarmas copies back
 * into model variables. editandoVarible picks an editor dialog for the selected variable, and
 * nodoSeleccionado switches editor mode for SMS nodes; most other overrides only forward to the
 * base.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelUCV;
using Correctoras.Properties;

namespace Correctoras.src.forms.UIUCV
{
    public partial class UICVT_117 : UIUCV_117_Ver02
    {
        /// <summary>
        /// The three arguments go unchanged to the base constructor, which runs in full before the
        /// body below.
        /// </summary>
        public UICVT_117(string port, string password, bool tabajarSinConexion)
            : base(port, password, tabajarSinConexion)
        {
            // Designer setup runs only after the base constructor has returned, so any work the
            // base constructor does happens before this form's own designer controls exist.
            InitializeComponent();
        }

        /// <summary>
        /// Overriding only to call the base leaves the base test menu exactly as it is.
        /// </summary>
        protected override void CrearTestsMenu()
        {
            //No hay tests
            base.CrearTestsMenu();
        }

        /// <summary>
        /// Order matters here: Modelo is assigned first because crearHandlers and the event
        /// subscription both read it. If they ran earlier, they would register on whatever model
        /// was set before, or fail if none was.
        /// </summary>
        protected override void crearCorrectora(bool trabajarSinConexion)
        {
            // Serial settings are fixed at this call: COM1 at 115200 baud, 8 data bits,
            // Parity.None and StopBits.One; only the offline flag is taken from the caller.
            Modelo = new CVT_117("COM1", 115200, 8, Parity.None, StopBits.One, trabajarSinConexion);
            // appDirectory is called on the Correctora type, not on the instance just created.
            Correctora.appDirectory();

            // Once the numbered hooks are in place, the model's alarm-association event is bound
            // so that the grid is rebound with each list the model raises.
            crearHandlers();
            ((CVT_117)modelo).OnAlarmaAsociacionChange += new Action<List<ContactoAlarma>, List<Contacto>>(UICVT_117_OnAlarmaAsociacionChange);
        }
        /// <summary>
        /// Maps function numbers to UI callbacks on the model. "Before" callbacks receive the
        /// function number and the model, and "after" callbacks also get the reply bytes. The
        /// first-login event is bound to base.onLogin, so the delegate calls the base
        /// implementation directly rather than this class's override, which only forwards to it
        /// anyway.
        /// </summary>
        protected override void crearHandlers()
        {
            ((CVT_117)Modelo).OnPrimerLogin += new Correctora.PrimerLogin(base.onLogin);
            // Connection-error and invalid-function-group events go to onError and
            // onGrupoFuncInvalido, which here only forward to the base.
            Modelo.ErrorConeccion += new ConnectionErrorHandler(onError);
            Modelo.GrupoFuncionInvalido += new FunctionGroupInvalid(onGrupoFuncInvalido);


            // Function 1 gets only an after-hook; nothing is shown before it runs.
            Modelo.agregarDespuesDeEjecFuncion(1, despuesDeLogin);

            // Functions 3 (read) and 2 (write) use the general configuration hooks, which this
            // class overrides only to forward to the base.
            Modelo.agregarAntesDeEjecFuncion(3, antesDeLeerConfig);
            Modelo.agregarDespuesDeEjecFuncion(3, despuesDeLeerConfig);

            Modelo.agregarAntesDeEjecFuncion(2, antesDeEscribirConfig);
            Modelo.agregarDespuesDeEjecFuncion(2, despuesDeEscribirConfig);

            // Function 35 reads a phone contact and 34 writes one; both use the contact handlers
            // defined in the Contacto Agenda region below.
            Modelo.agregarAntesDeEjecFuncion(35, antesDeLeerContactoAgenda);
            Modelo.agregarDespuesDeEjecFuncion(35, despuesDeLeerContactoAgenda);

            Modelo.agregarAntesDeEjecFuncion(34, antesDeEscribirContactoAgenda);
            Modelo.agregarDespuesDeEjecFuncion(34, despuesDeEscribirContactoAgenda);

            // Function 36 writes and 37 reads the SIM/APN settings; after a successful write, the
            // SIM 1 and SIM 2 groups are resynced.
            Modelo.agregarAntesDeEjecFuncion(36, antesDeEscribirConfiguracionAPN);
            Modelo.agregarDespuesDeEjecFuncion(36, despuesDeEscribirConfiguracionAPN);

            Modelo.agregarAntesDeEjecFuncion(37, antesDeLeerConfiguracionAPN);
            Modelo.agregarDespuesDeEjecFuncion(37, despuesDeLeerConfiguracionAPN);

            // Function 38 writes and 39 reads the modem settings; both after-hooks also refresh
            // the menu.
            Modelo.agregarAntesDeEjecFuncion(38, antesDeEscribirConfiguracionGPRS);
            Modelo.agregarDespuesDeEjecFuncion(38, despuesDeEscribirConfiguracionGPRS);

            Modelo.agregarAntesDeEjecFuncion(39, antesDeLeerConfiguracionGPRS);
            Modelo.agregarDespuesDeEjecFuncion(39, despuesDeLeerConfiguracionGPRS);

            //Asiganción de contactos a alarmas en tabla de datos
            Modelo.agregarAntesDeEjecFuncion(33, antesDeLeerAsociacionDeAlarmas);
            // Function 33 shows its own status text before running and uses the base's general
            // despuesDeSincronizar afterwards.
            Modelo.agregarDespuesDeEjecFuncion(33, despuesDeSincronizar);

            // Function 32 sends the assignments; its before-hook copies the grid rows into model
            // variables, so the grid must be bound before this function runs.
            Modelo.agregarAntesDeEjecFuncion(32, antesDeEscribirAsociacionDeAlarmas);
            Modelo.agregarDespuesDeEjecFuncion(32, despuesDeEscribirAsociacionDeAlarmas);

            // Function 6 reads current values through base-forwarding hooks.
            Modelo.agregarAntesDeEjecFuncion(6, antesDeLeerActuales);
            Modelo.agregarDespuesDeEjecFuncion(6, despuesDeLeerActuales);

            //Calibracion
            Modelo.agregarAntesDeEjecFuncion(17, antesDeLeerCalibTemp);
            // Functions 17 (read) and 16 (write) handle temperature calibration.
            Modelo.agregarDespuesDeEjecFuncion(17, despuesDeLeerCalibTemp);

            Modelo.agregarAntesDeEjecFuncion(16, antesDeEscribirCalibTemp);
            Modelo.agregarDespuesDeEjecFuncion(16, despuesDeEscribirCalibTemp);

            // Function 18 gets antesDeEscribirCalibPresion here and is registered again with
            // antesDeEscribirCalibPres further down; how a second registration for the same number
            // is kept is decided inside the model's agregar methods.
            Modelo.agregarAntesDeEjecFuncion(18, antesDeEscribirCalibPresion);
            Modelo.agregarDespuesDeEjecFuncion(18, despuesDeEscribirCalibPresion);

            // Functions 20 and 21 carry the congelar and descongelar hooks for temperature, and 22
            // and 23 below do the same for pressure.
            Modelo.agregarAntesDeEjecFuncion(20, antesDeCongelarTemperatura);
            Modelo.agregarDespuesDeEjecFuncion(20, despuesDeCongelarTemperatura);

            Modelo.agregarAntesDeEjecFuncion(21, antesDeDescongelarTemperatura);
            Modelo.agregarDespuesDeEjecFuncion(21, despuesDeDescongelarTemperatura);

            //Presion

            Modelo.agregarAntesDeEjecFuncion(19, antesDeLeerCalibPres);
            // Function 19 reads pressure calibration.
            Modelo.agregarDespuesDeEjecFuncion(19, despuesDeLeerCalibPres);

            Modelo.agregarAntesDeEjecFuncion(18, antesDeEscribirCalibPres);
            Modelo.agregarDespuesDeEjecFuncion(18, despuesDeEscribirCalibPres);

            Modelo.agregarAntesDeEjecFuncion(22, antesDeCongelarPresion);
            Modelo.agregarDespuesDeEjecFuncion(22, despuesDeCongelarPresion);

            Modelo.agregarAntesDeEjecFuncion(23, antesDeDescongelarPresion);
            Modelo.agregarDespuesDeEjecFuncion(23, despuesDeDescongelarPresion);


            //Cromatografia
            Modelo.agregarAntesDeEjecFuncion(5, antesDeLeerCromatografia);
            // Function 5 reads and 4 writes chromatography.
            Modelo.agregarDespuesDeEjecFuncion(5, despuesDeLeerCromatografia);

            Modelo.agregarAntesDeEjecFuncion(4, antesDeEscribirCromatografia);
            Modelo.agregarDespuesDeEjecFuncion(4, despuesDeEscribirCromatografia);

            //Puertos
            Modelo.agregarAntesDeEjecFuncion(13, antesDeLeerPuertos);
            // Function 13 reads ports and 12 writes their configuration.
            Modelo.agregarDespuesDeEjecFuncion(13, despuesDeLeerPuertos);

            Modelo.agregarAntesDeEjecFuncion(12, antesDeEscribirConfigPuertos);
            Modelo.agregarDespuesDeEjecFuncion(12, despuesDeEscribirConfigPuertos);

            //Fecha - hora

            Modelo.agregarAntesDeEjecFuncion(15, antesDeLeerFechaHora);
            // Function 15 reads and 14 writes the device date and time.
            Modelo.agregarDespuesDeEjecFuncion(15, despuesDeLeerFechaHora);

            Modelo.agregarAntesDeEjecFuncion(14, antesDeEscribirFechaHora);
            Modelo.agregarDespuesDeEjecFuncion(14, despuesDeEscribirFechaHora);

            //Eventos
            Modelo.agregarAntesDeEjecFuncion(41, antesDeLeerEventos);
            // Function 41 reads events; it has no write counterpart here.
            Modelo.agregarDespuesDeEjecFuncion(41, despuesDeLeerEventos);

            //Config de Alarmas
            Modelo.agregarAntesDeEjecFuncion(66, antesDeLeerConfiguracionAlarmas);
            // Functions 66 (read) and 67 (write) handle alarm configuration, and function 44 reads
            // alarms.
            Modelo.agregarDespuesDeEjecFuncion(66, despuesDeLeerConfiguracionAlarmas);

            Modelo.agregarAntesDeEjecFuncion(67, antesDeEscribirConfiguracionAlarmas);
            Modelo.agregarDespuesDeEjecFuncion(67, despuesDeEscribirConfiguracionAlarmas);

            Modelo.agregarAntesDeEjecFuncion(44, antesDeLeerAlarmas);
            Modelo.agregarDespuesDeEjecFuncion(44, despuesDeLeerAlarmas);

            ((UCV_117_Ver02)Modelo).ProgresHistHorarioPorFecha += new Secuencia.Progreso(onProgressHistHorario);
            ((UCV_117_Ver02)Modelo).ProgresHistDiarioPorFecha += new Secuencia.Progreso(onProgressHistDiario);

            ((UCV_117_Ver02)Modelo).OnInicioDescarga += new Correctora.EventoDeHistorico(onInicioDescarga);
            ((UCV_117_Ver02)Modelo).OnCancelarDescargaHistorico += new Correctora.EventoDeHistorico(onDescargaCancelada);
            ((UCV_117_Ver02)Modelo).OnFinDescargaHistorico += new Correctora.EventoDeHistorico(onFinalDescarga);

            // Functions 81 and 82 read and send the display configuration.
            Modelo.agregarAntesDeEjecFuncion(81, antesDeLeerConfigDisplay);
            Modelo.agregarDespuesDeEjecFuncion(81, despuesDeLeerConfigDisplay);

            Modelo.agregarAntesDeEjecFuncion(82, antesDeEnviarConfigDisplay);
            Modelo.agregarDespuesDeEjecFuncion(82, despuesDeEnviarConfigDisplay);

            // The STD output config is read by 48 and written by 54; the ACT output uses 49 and
            // 55.
            Modelo.agregarAntesDeEjecFuncion(48, antesDeLeerConfigSalidaSTD);
            Modelo.agregarDespuesDeEjecFuncion(48, despuesDeLeerConfigSalidaSTD);

            Modelo.agregarAntesDeEjecFuncion(54, antesDeEscribirConfigSalidaSTD);
            Modelo.agregarDespuesDeEjecFuncion(54, despuesDeEscribirConfigSalidaSTD);

            Modelo.agregarAntesDeEjecFuncion(49, antesDeLeerConfigSalidaACT);
            Modelo.agregarDespuesDeEjecFuncion(49, despuesDeLeerConfigSalidaACT);

            Modelo.agregarAntesDeEjecFuncion(55, antesDeEscribirConfigSalidaACT);
            Modelo.agregarDespuesDeEjecFuncion(55, despuesDeEscribirConfigSalidaACT);

            // Functions 80, 8 and 7 have only after-hooks, and the handlers for 8 and 7 are not
            // overridden in this class, so they come straight from the base.
            Modelo.agregarDespuesDeEjecFuncion(80, despuesDeResetTotalizados);

            Modelo.agregarDespuesDeEjecFuncion(8, despuesDeLeerPresion);

            Modelo.agregarDespuesDeEjecFuncion(7, despuesDeLeerTemperatura);

            // Function 83 writes totalizer values; the edit that feeds it happens in
            // editandoVarible's totalizer branch.
            Modelo.agregarAntesDeEjecFuncion(83, antesDeEscribirTotalizados);
            Modelo.agregarDespuesDeEjecFuncion(83, despuesDeEscribirTotalizados);

            // Functions 24 to 31 cover the auxiliary pressure input: 27 and 28 are reads, 24 and
            // 25 are congelar and descongelar, 26 writes calibration, and 31 and 30 read and write
            // zero and span.
            Modelo.agregarAntesDeEjecFuncion(27, antesDeLeerCalibPresAux);
            Modelo.agregarDespuesDeEjecFuncion(27, despuesDeLeerCalibPresAux);

            Modelo.agregarAntesDeEjecFuncion(28, antesDeLeerPressAux);
            Modelo.agregarDespuesDeEjecFuncion(28, despuesDeLeerPressAux);

            Modelo.agregarAntesDeEjecFuncion(24, antesDeCongelarPresAux);
            Modelo.agregarDespuesDeEjecFuncion(24, despuesDeCongelarPresAux);

            Modelo.agregarAntesDeEjecFuncion(25, antesDeDescongelarPresAux);
            Modelo.agregarDespuesDeEjecFuncion(25, despuesDeDescongelarPresAux);

            Modelo.agregarAntesDeEjecFuncion(26, antesDeEscribirCalibPresAux);
            Modelo.agregarDespuesDeEjecFuncion(26, despuesDeEscribirCalibPresAux);

            Modelo.agregarAntesDeEjecFuncion(31, antesDeLeerCeroSpanPresAux);
            Modelo.agregarDespuesDeEjecFuncion(31, despuesDeLeerCeroSpanPresAux);

            Modelo.agregarAntesDeEjecFuncion(30, antesDeEscribirCeroSpanPresAux);
            Modelo.agregarDespuesDeEjecFuncion(30, despuesDeEscribirCeroSpanPresAux);

            // Functions 10 and 11 trigger, after they run, the download of the last saved daily
            // and hourly records.
            Modelo.agregarDespuesDeEjecFuncion(10, descargarUltimoRegistroHistoricoDiarioGuardado);
            Modelo.agregarDespuesDeEjecFuncion(11, descargarUltimoRegistroHistoricoHorarioGuardado);

            // Functions 86 and 88 have after-hooks for writing the last daily and last hourly
            // record.
            Modelo.agregarDespuesDeEjecFuncion(86, despuesEscribirUltimoRegDiario);
            Modelo.agregarDespuesDeEjecFuncion(88, despuesEscribirUltimoRegHorario);

        }

        

        #region Asignación de contactos a alarmas
        /// <summary>
        /// After function 32, the second reply byte decides the outcome: 6 refreshes the tree and
        /// menu, and any other value only shows an error. The reply must hold at least two bytes,
        /// since index 1 is read without a length check.
        /// </summary>
        private void despuesDeEscribirAsociacionDeAlarmas(byte numero, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 6)
            {
                cambiarEtiquetaEstado("Asignación de contactos con alarmas sincronizada.");
                syncGruposEnArbol();
                _syncMenu();
            }
            else
            {
                cambiarEtiquetaEstado("Error en la asignación de contactos con alarmas.");
            }
        }

        /// <summary>
        /// Before function 32 runs, each grid row is copied into model variables in facility
        /// "Asignación de contactos a alarmas", group "Envío de SMS". Each channel has five contact
        /// variables named Contacto&lt;channel&gt;_1.._5 plus one Comentario&lt;channel&gt;. The
        /// six channels give 36 variables, each assigned and then passed to sincronizar.
        /// </summary>
        private void antesDeEscribirAsociacionDeAlarmas(byte numero, Correctora c)
        {
            cambiarEtiquetaEstado("Guardando asignación de contactos con alarmas...");

            // The cast requires the grid to be bound to the List<ContactoAlarma> that
            // UICVT_117_OnAlarmaAsociacionChange sets. An unbound grid gives a null source, and
            // First then throws.
            List<ContactoAlarma> alarmas = (List<ContactoAlarma>)GridAsociacionAlarmas.DataSource;

            ContactoAlarma temperatura;
            // First throws InvalidOperationException when no row has exactly this Canal text, so
            // the channel names, including the "Al " prefix and accents, must match the rows the
            // model supplies.
            temperatura = alarmas.First(asoc => asoc.Canal.Equals("Al Temperatura"));
            // The lookup is by facility, group and variable name, and the result is cast to
            // VariableSimple. A name that does not exist or that maps to another variable type
            // breaks the cast.
            VariableSimple var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_1");
            var.Dato = temperatura.Contacto1;
            var.sincronizar();
            // The repeated First call returns the same row each time, because the list is not
            // changed between lookups.
            temperatura = alarmas.First(asoc => asoc.Canal.Equals("Al Temperatura"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_2");
            var.Dato = temperatura.Contacto2;
            var.sincronizar();
            temperatura = alarmas.First(asoc => asoc.Canal.Equals("Al Temperatura"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_3");
            var.Dato = temperatura.Contacto3;
            var.sincronizar();
            temperatura = alarmas.First(asoc => asoc.Canal.Equals("Al Temperatura"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_4");
            var.Dato = temperatura.Contacto4;
            var.sincronizar();
            temperatura = alarmas.First(asoc => asoc.Canal.Equals("Al Temperatura"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_5");
            var.Dato = temperatura.Contacto5;
            var.sincronizar();
            temperatura = alarmas.First(asoc => asoc.Canal.Equals("Al Temperatura"));
            // The comment column of the row goes to its own variable, ComentarioTemp, instead of
            // to a contact slot.
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioTemp");
            var.Dato = temperatura.Comentario;
            var.sincronizar();

            // Same six-variable pattern for the "Al Presión 1" row: ContactoPres1_1 to _5 and
            // ComentarioPres1.
            ContactoAlarma presion1;
            presion1 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_1");
            var.Dato = presion1.Contacto1;
            var.sincronizar();
            presion1 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_2");
            var.Dato = presion1.Contacto2;
            var.sincronizar();
            presion1 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_3");
            var.Dato = presion1.Contacto3;
            var.sincronizar();
            presion1 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_4");
            var.Dato = presion1.Contacto4;
            var.sincronizar();
            presion1 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres1_5");
            var.Dato = presion1.Contacto5;
            var.sincronizar();
            presion1 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres1");
            var.Dato = presion1.Comentario;
            var.sincronizar();

            // Same pattern for "Al Presión 2", written to ContactoPres2_1 to _5 and
            // ComentarioPres2.
            ContactoAlarma presion2;
            presion2 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_1");
            var.Dato = presion2.Contacto1;
            var.sincronizar();
            presion2 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_2");
            var.Dato = presion2.Contacto2;
            var.sincronizar();
            presion2 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_3");
            var.Dato = presion2.Contacto3;
            var.sincronizar();
            presion2 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_4");
            var.Dato = presion2.Contacto4;
            var.sincronizar();
            presion2 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoPres2_5");
            var.Dato = presion2.Contacto5;
            var.sincronizar();
            presion2 = alarmas.First(asoc => asoc.Canal.Equals("Al Presión 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioPres2");
            var.Dato = presion2.Comentario;
            var.sincronizar();

            // Same pattern for "Al Nivel", written to ContactoNivel_1 to _5 and ComentarioNivel.
            ContactoAlarma nivel;
            nivel = alarmas.First(asoc => asoc.Canal.Equals("Al Nivel"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_1");
            var.Dato = nivel.Contacto1;
            var.sincronizar();
            nivel = alarmas.First(asoc => asoc.Canal.Equals("Al Nivel"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_2");
            var.Dato = nivel.Contacto2;
            var.sincronizar();
            nivel = alarmas.First(asoc => asoc.Canal.Equals("Al Nivel"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_3");
            var.Dato = nivel.Contacto3;
            var.sincronizar();
            nivel = alarmas.First(asoc => asoc.Canal.Equals("Al Nivel"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_4");
            var.Dato = nivel.Contacto4;
            var.sincronizar();
            nivel = alarmas.First(asoc => asoc.Canal.Equals("Al Nivel"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoNivel_5");
            var.Dato = nivel.Contacto5;
            var.sincronizar();
            nivel = alarmas.First(asoc => asoc.Canal.Equals("Al Nivel"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioNivel");
            var.Dato = nivel.Comentario;
            var.sincronizar();

            // Same pattern for "Al Ent. Digital 1", written to ContactoEntDig1_1 to _5 and
            // ComentarioEntDig1.
            ContactoAlarma al_ent_dig_1;
            al_ent_dig_1 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_1");
            var.Dato = al_ent_dig_1.Contacto1;
            var.sincronizar();
            al_ent_dig_1 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_2");
            var.Dato = al_ent_dig_1.Contacto2;
            var.sincronizar();
            al_ent_dig_1 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_3");
            var.Dato = al_ent_dig_1.Contacto3;
            var.sincronizar();
            al_ent_dig_1 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_4");
            var.Dato = al_ent_dig_1.Contacto4;
            var.sincronizar();
            al_ent_dig_1 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig1_5");
            var.Dato = al_ent_dig_1.Contacto5;
            var.sincronizar();
            al_ent_dig_1 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 1"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig1");
            var.Dato = al_ent_dig_1.Comentario;
            var.sincronizar();

            // The last channel, "Al Ent. Digital 2", fills ContactoEntDig2_1 to _5 and
            // ComentarioEntDig2.
            ContactoAlarma al_ent_dig_2;
            al_ent_dig_2 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_1");
            var.Dato = al_ent_dig_2.Contacto1;
            var.sincronizar();
            al_ent_dig_2 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_2");
            var.Dato = al_ent_dig_2.Contacto2;
            var.sincronizar();
            al_ent_dig_2 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_3");
            var.Dato = al_ent_dig_2.Contacto3;
            var.sincronizar();
            al_ent_dig_2 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_4");
            var.Dato = al_ent_dig_2.Contacto4;
            var.sincronizar();
            al_ent_dig_2 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ContactoEntDig2_5");
            var.Dato = al_ent_dig_2.Contacto5;
            var.sincronizar();
            al_ent_dig_2 = alarmas.First(asoc => asoc.Canal.Equals("Al Ent. Digital 2"));
            var = (VariableSimple)c.variable("Asignación de contactos a alarmas", "Envío de SMS", "ComentarioEntDig2");
            var.Dato = al_ent_dig_2.Comentario;
            var.sincronizar();
        }

        /// <summary>
        /// Only refreshes the menu; it sets no status text and does not inspect the reply.
        /// </summary>
        private void despuesDeLeerAsociacionDeAlarmas(byte numero, byte[] respuesta, Correctora c)
        {
            _syncMenu();
        }

        /// <summary>
        /// Shows progress text only; the result handling comes from the after-hook registered for
        /// function 33.
        /// </summary>
        private void antesDeLeerAsociacionDeAlarmas(byte numero, Correctora c)
        {
            cambiarEtiquetaEstado("Sincronizando asiganción de contactos con alarmas...");

        }

        /// <summary>
        /// Rebinds the grid to the list the model raises. It then sets the header tooltips of
        /// columns 1 to 5 from contactos[0] to contactos[4], so hovering the column 3 header shows
        /// the third contact's name and phone. Column 0 gets no tooltip. contactos needs at least
        /// five entries, and those columns must be check-box columns for the casts to succeed.
        /// </summary>
        void UICVT_117_OnAlarmaAsociacionChange(List<ContactoAlarma> alarmas, List<Contacto> contactos)
        {
            GridAsociacionAlarmas.DataSource = alarmas;

            ((DataGridViewCheckBoxColumn)GridAsociacionAlarmas.Columns[1]).HeaderCell.ToolTipText = formatContactDescription(contactos[0]);
            ((DataGridViewCheckBoxColumn)GridAsociacionAlarmas.Columns[2]).HeaderCell.ToolTipText = formatContactDescription(contactos[1]);
            ((DataGridViewCheckBoxColumn)GridAsociacionAlarmas.Columns[3]).HeaderCell.ToolTipText = formatContactDescription(contactos[2]);
            ((DataGridViewCheckBoxColumn)GridAsociacionAlarmas.Columns[4]).HeaderCell.ToolTipText = formatContactDescription(contactos[3]);
            ((DataGridViewCheckBoxColumn)GridAsociacionAlarmas.Columns[5]).HeaderCell.ToolTipText = formatContactDescription(contactos[4]);
        }
        /// <summary>
        /// Builds a two-line tooltip from a contact. Each value has trailing spaces trimmed and
        /// becomes empty when null or empty. For example, Nombre "ABC  " with a null Teelefono
        /// gives "Nombre:  ABC" and "Teléfono: ", each followed by a newline from AppendLine. A
        /// null contacto throws on the first property access.
        /// </summary>
        private string formatContactDescription(Contacto contacto)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Nombre:  " + (string.IsNullOrEmpty(contacto.Nombre) ? "" : contacto.Nombre.TrimEnd(' ')));
            sb.AppendLine("Teléfono: " + (string.IsNullOrEmpty(contacto.Teelefono) ? "" : contacto.Teelefono.TrimEnd(' ')));
            return sb.ToString();
        }
        #endregion Asignación de contactos a alarmas

        #region Contacto Agenda


        /// <summary>
        /// On a 6 reply, all five contact groups are resynced, whichever one was written, and then
        /// the tree is refreshed; any other reply only shows an error.
        /// </summary>
        private void despuesDeEscribirContactoAgenda(byte numero, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 6)
            {
                cambiarEtiquetaEstado("Contacto guardado correctamente.");
                c.grupo("Contactos telefónicos", "Contacto 1").SincronizarVariables();
                c.grupo("Contactos telefónicos", "Contacto 2").SincronizarVariables();
                c.grupo("Contactos telefónicos", "Contacto 3").SincronizarVariables();
                c.grupo("Contactos telefónicos", "Contacto 4").SincronizarVariables();
                c.grupo("Contactos telefónicos", "Contacto 5").SincronizarVariables();
                syncGruposEnArbol();
            }
            else
            {
                cambiarEtiquetaEstado("Error al guardar el contacto.");
            }
        }

        /// <summary>
        /// Status text only; the values sent are whatever the contact group already holds.
        /// </summary>
        private void antesDeEscribirContactoAgenda(byte numero, Correctora c)
        {
            cambiarEtiquetaEstado("Guardando contacto...");
        }

        /// <summary>
        /// Only a reply byte of 15 counts as an error; every other value, 6 or not, is shown in the
        /// message. For example, respuesta[1] = 3 gives "Contacto telefónico (3) sincronizado." The
        /// current groups are refreshed in both cases.
        /// </summary>
        private void despuesDeLeerContactoAgenda(byte numero, byte[] respuesta, Correctora c)
        {
            //Aqui la correctora devuelve error si el contacto esta vacio, esto no es un error
            byte r_n = respuesta[1];
            if (r_n != 15)
            {
                cambiarEtiquetaEstado("Contacto telefónico (" + r_n + ") sincronizado.");
            }
            else
            {
                cambiarEtiquetaEstado("Error al sincronizar el contacto.");
            }
            syncGruposActual();
        }

        /// <summary>
        /// Status text only, before the contact read.
        /// </summary>
        private void antesDeLeerContactoAgenda(byte numero, Correctora c)
        {
            cambiarEtiquetaEstado("Sincronizando contacto...");
        }
        #endregion Contacto Agenda

        #region Comunicaciones

        #region GRPS y SIM
        /// <summary>
        /// A reply byte of 6 resyncs both SIM groups and refreshes the tree; other replies leave
        /// the groups as they were and show an error.
        /// </summary>
        private void despuesDeEscribirConfiguracionAPN(byte numero, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 6)
            {
                cambiarEtiquetaEstado("La configuración se guardó correctamente.");
                c.grupo("Modem GPRS", "SIM 1").SincronizarVariables();
                c.grupo("Modem GPRS", "SIM 2").SincronizarVariables();
                syncGruposEnArbol();
            }
            else
            {
                cambiarEtiquetaEstado("Error al guardar configuración.");
            }
        }

        /// <summary>
        /// Status text only, before the SIM settings are sent.
        /// </summary>
        private void antesDeEscribirConfiguracionAPN(byte numero, Correctora c)
        {
            cambiarEtiquetaEstado("Guardando configuración del SIM...");
        }

        /// <summary>
        /// Like the contact read, only 15 is treated as an error, and the reply byte is echoed in
        /// the success text; the current groups are refreshed either way.
        /// </summary>
        private void despuesDeLeerConfiguracionAPN(byte numero, byte[] respuesta, Correctora c)
        {
            byte r_n = respuesta[1];
            if (r_n != 15)
            {
                cambiarEtiquetaEstado("Configuración del SIM (" + r_n + ") sincronizada.");
            }
            else
            {
                cambiarEtiquetaEstado("Error al sincronizar la configuración.");
            }

            syncGruposActual();
        }

        /// <summary>
        /// Status text only, before the SIM read.
        /// </summary>
        private void antesDeLeerConfiguracionAPN(byte numero, Correctora c)
        {
            cambiarEtiquetaEstado("Sincronizando SIM...");
        }
        #endregion GRPS y SIM

        #region Modem
        /// <summary>
        /// Only 15 means failure, and the byte is not shown in the text. Both outcomes refresh the
        /// current groups and the menu.
        /// </summary>
        private void despuesDeLeerConfiguracionGPRS(byte numero, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] != 15)
            {
                cambiarEtiquetaEstado("Configuración del módem sincronizada.");
            }
            else
            {
                cambiarEtiquetaEstado("Error al sincronizar la configuración del módem.");
            }
            syncGruposActual();
            _syncMenu();
        }

        /// <summary>
        /// Status text only, before the modem read.
        /// </summary>
        private void antesDeLeerConfiguracionGPRS(byte numero, Correctora c)
        {
            cambiarEtiquetaEstado("Sincronizando módem...");
        }

        /// <summary>
        /// Success, a byte of 6, resyncs the Web Server and Modo Online groups, then the tree and
        /// the menu; the menu refresh is skipped on error.
        /// </summary>
        private void despuesDeEscribirConfiguracionGPRS(byte numero, byte[] respuesta, Correctora c)
        {
            if (respuesta[1] == 6)
            {
                cambiarEtiquetaEstado("La configuración se guardó correctamente.");
                c.grupo("Modem GPRS", "Web Server").SincronizarVariables();
                c.grupo("Modem GPRS", "Modo Online").SincronizarVariables();
                syncGruposEnArbol();
                _syncMenu();
            }
            else
            {
                cambiarEtiquetaEstado("Error al guardar configuración.");
            }
        }

        /// <summary>
        /// Status text only, before the modem settings are sent.
        /// </summary>
        private void antesDeEscribirConfiguracionGPRS(byte numero, Correctora c)
        {
            cambiarEtiquetaEstado("Guardando configuración del módem...");
        }
        #endregion Modem

        #endregion Comunicaciones

        /// <summary>
        /// From here on, most overrides only call the base, so behaviour stays that of
        /// UIUCV_117_Ver02. The ones with their own logic are crearGrupoDeSimples,
        /// CrearListaIconos, editandoVarible, grupoModificado and nodoSeleccionado.
        /// </summary>
        public override void Close(bool force)
        {
            base.Close(force);
        }

        public override void conectar()
        {
            base.conectar();
        }

        public override void desconectar()
        {
            base.desconectar();
        }

        /// <summary>
        /// Every status message set by the handlers above passes through here unchanged to the
        /// base.
        /// </summary>
        protected override void cambiarEtiquetaEstado(string msg)
        {
            base.cambiarEtiquetaEstado(msg);
        }

        /// <summary>
        /// Creates the list-style group control with the base's choice; only simple groups get
        /// custom controls below.
        /// </summary>
        protected override UIGrupoDeLista crearGrupoDeLista(Grupo g)
        {
            return base.crearGrupoDeLista(g);
        }

        protected override void syncForm()
        {
            base.syncForm();
        }

        protected override void crearMenuHistoricos()
        {
            base.crearMenuHistoricos();
        }

        protected override void crearMenuTotalizados()
        {
            base.crearMenuTotalizados();
        }

        protected override void crearMenuReportes()
        {
            base.crearMenuReportes();
        }

        public override string AppName()
        {
            return base.AppName();
        }

        protected override void enviarPassword()
        {
            base.enviarPassword();
        }

        protected override void descargarConfiguracion()
        {
            base.descargarConfiguracion();
        }

        protected override void enviarConfiguracion()
        {
            base.enviarConfiguracion();
        }

        protected override void asignarIconos()
        {
            base.asignarIconos();
        }

        protected override void syncMenu()
        {
            base.syncMenu();
        }

        /// <summary>
        /// Chooses a group control by the facility name and the group name, with exact matches
        /// checked in order. For example, facility "Display" with group "Variables" gets
        /// UIGrupoDisplayVariables, and so does "Asignación de contactos a alarmas" with
        /// "Temperatura". Any pair not listed falls through to the base.
        /// </summary>
        protected override UIGrupoDeSimples crearGrupoDeSimples(Grupo g)
        {
            // Every branch below assigns grupo, so the null start value is never returned from
            // this class's own branches.
            UIGrupoDeSimples grupo = null;
            if (g.Facil.Nombre.Equals("Calendario") &&
                g.Nombre.Equals("Fecha y hora"))
            {
                grupo = new UIGrupoFechaHora(g, this);
            }
            else if (g.Facil.Nombre.Equals("Display") &&
                     g.Nombre.Equals("Variables"))
            {
                grupo = new UIGrupoDisplayVariables(g, this);
            }
            else if (g.Facil.Nombre.Equals("Actuales") &&
                     g.Nombre.Equals("Instantáneos"))
            {
                grupo = new UIGrupoActualesInstantaneos(g, this);
            }
            else if (g.Facil.Nombre.Equals("Asignación de contactos a alarmas") &&
                     g.Nombre.Equals("Temperatura"))
            {
                grupo = new UIGrupoDisplayVariables(g, this);
            }
            else
            {
                grupo = base.crearGrupoDeSimples(g);
            }
            return grupo;
        }

        /// <summary>
        /// The general configuration hooks registered for functions 2 and 3 end up here and only
        /// forward to the base.
        /// </summary>
        protected override void antesDeEscribirConfig(byte numero, Correctora c)
        {
            base.antesDeEscribirConfig(numero, c);
        }

        protected override void despuesDeEscribirConfig(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirConfig(numero, respuesta, c);
        }

        protected override void antesDeLeerConfig(byte numero, Correctora c)
        {
            base.antesDeLeerConfig(numero, c);
        }

        protected override void despuesDeLeerConfig(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerConfig(numero, respuesta, c);
        }

        /// <summary>
        /// The hooks for reading current values (function 6) forward to the base.
        /// </summary>
        protected override void antesDeLeerActuales(byte numero, Correctora c)
        {
            base.antesDeLeerActuales(numero, c);
        }

        protected override void despuesDeLeerActuales(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerActuales(numero, respuesta, c);
        }

        /// <summary>
        /// The calibration and congelar or descongelar hooks in this block, registered for
        /// functions 16 to 23, all forward to the base.
        /// </summary>
        protected override void antesDeLeerCalibTemp(byte numero, Correctora c)
        {
            base.antesDeLeerCalibTemp(numero, c);
        }

        protected override void despuesDeLeerCalibTemp(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerCalibTemp(numero, respuesta, c);
        }

        protected override void antesDeEscribirCalibTemp(byte numero, Correctora c)
        {
            base.antesDeEscribirCalibTemp(numero, c);
        }

        protected override void despuesDeEscribirCalibTemp(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirCalibTemp(numero, respuesta, c);
        }

        protected override void antesDeEscribirCalibPres(byte numero, Correctora c)
        {
            base.antesDeEscribirCalibPres(numero, c);
        }

        protected override void despuesDeEscribirCalibPres(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirCalibPres(numero, respuesta, c);
        }

        protected override void antesDeCongelarTemperatura(byte numero, Correctora c)
        {
            base.antesDeCongelarTemperatura(numero, c);
        }

        protected override void despuesDeCongelarTemperatura(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeCongelarTemperatura(numero, respuesta, c);
        }

        protected override void antesDeDescongelarTemperatura(byte numero, Correctora c)
        {
            base.antesDeDescongelarTemperatura(numero, c);
        }

        protected override void despuesDeDescongelarTemperatura(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeDescongelarTemperatura(numero, respuesta, c);
        }

        protected override void antesDeLeerCalibPres(byte numero, Correctora c)
        {
            base.antesDeLeerCalibPres(numero, c);
        }

        protected override void despuesDeLeerCalibPres(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerCalibPres(numero, respuesta, c);
        }

        protected override void antesDeEscribirCalibPresion(byte numero, Correctora c)
        {
            base.antesDeEscribirCalibPresion(numero, c);
        }

        protected override void despuesDeEscribirCalibPresion(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirCalibPresion(numero, respuesta, c);
        }

        protected override void antesDeCongelarPresion(byte numero, Correctora c)
        {
            base.antesDeCongelarPresion(numero, c);
        }

        protected override void despuesDeCongelarPresion(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeCongelarPresion(numero, respuesta, c);
        }

        protected override void antesDeDescongelarPresion(byte numero, Correctora c)
        {
            base.antesDeDescongelarPresion(numero, c);
        }

        protected override void despuesDeDescongelarPresion(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeDescongelarPresion(numero, respuesta, c);
        }

        /// <summary>
        /// The chromatography hooks for functions 4 and 5 forward to the base; special editing of
        /// that group is in editandoVarible.
        /// </summary>
        protected override void antesDeLeerCromatografia(byte numero, Correctora c)
        {
            base.antesDeLeerCromatografia(numero, c);
        }

        protected override void despuesDeLeerCromatografia(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerCromatografia(numero, respuesta, c);
        }

        protected override void antesDeEscribirCromatografia(byte numero, Correctora c)
        {
            base.antesDeEscribirCromatografia(numero, c);
        }

        protected override void despuesDeEscribirCromatografia(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirCromatografia(numero, respuesta, c);
        }

        /// <summary>
        /// The port hooks for functions 12 and 13 forward to the base.
        /// </summary>
        protected override void antesDeLeerPuertos(byte numero, Correctora c)
        {
            base.antesDeLeerPuertos(numero, c);
        }

        protected override void despuesDeLeerPuertos(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerPuertos(numero, respuesta, c);
        }

        protected override void antesDeEscribirConfigPuertos(byte numero, Correctora c)
        {
            base.antesDeEscribirConfigPuertos(numero, c);
        }

        protected override void despuesDeEscribirConfigPuertos(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirConfigPuertos(numero, respuesta, c);
        }

        /// <summary>
        /// The history record before-hooks are overridden here but not registered in crearHandlers;
        /// they forward to the base.
        /// </summary>
        protected override void antesDeLeerUnRegistroHistoricoDiarios(byte numero, Correctora c)
        {
            base.antesDeLeerUnRegistroHistoricoDiarios(numero, c);
        }

        protected override void antesDeLeerCuatroRegistroHistoricoDiarios(byte numero, Correctora c)
        {
            base.antesDeLeerCuatroRegistroHistoricoDiarios(numero, c);
        }

        protected override void antesDeLeerDoceRegistroHistoricoDiarios(byte numero, Correctora c)
        {
            base.antesDeLeerDoceRegistroHistoricoDiarios(numero, c);
        }

        protected override void antesDeLeerUnRegistroHistoricoHorarios(byte numero, Correctora c)
        {
            base.antesDeLeerUnRegistroHistoricoHorarios(numero, c);
        }

        protected override void antesDeLeerCuatroRegistroHistoricoHorarios(byte numero, Correctora c)
        {
            base.antesDeLeerCuatroRegistroHistoricoHorarios(numero, c);
        }

        protected override void antesDeLeerDoceRegistroHistoricoHorarios(byte numero, Correctora c)
        {
            base.antesDeLeerDoceRegistroHistoricoHorarios(numero, c);
        }

        /// <summary>
        /// The date and time hooks for functions 14 and 15 forward to the base; editing of the date
        /// and time variables is in editandoVarible.
        /// </summary>
        protected override void antesDeLeerFechaHora(byte numero, Correctora c)
        {
            base.antesDeLeerFechaHora(numero, c);
        }

        protected override void despuesDeLeerFechaHora(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerFechaHora(numero, respuesta, c);
        }

        protected override void antesDeEscribirFechaHora(byte numero, Correctora c)
        {
            base.antesDeEscribirFechaHora(numero, c);
        }

        protected override void despuesDeEscribirFechaHora(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirFechaHora(numero, respuesta, c);
        }

        /// <summary>
        /// Event reading (function 41) forwards to the base.
        /// </summary>
        protected override void antesDeLeerEventos(byte numero, Correctora c)
        {
            base.antesDeLeerEventos(numero, c);
        }

        protected override void despuesDeLeerEventos(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerEventos(numero, respuesta, c);
        }

        /// <summary>
        /// The alarm configuration and alarm reading hooks (functions 66, 67 and 44) forward to the
        /// base.
        /// </summary>
        protected override void antesDeLeerConfiguracionAlarmas(byte numero, Correctora c)
        {
            base.antesDeLeerConfiguracionAlarmas(numero, c);
        }

        protected override void despuesDeLeerConfiguracionAlarmas(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerConfiguracionAlarmas(numero, respuesta, c);
        }

        protected override void antesDeEscribirConfiguracionAlarmas(byte numero, Correctora c)
        {
            base.antesDeEscribirConfiguracionAlarmas(numero, c);
        }

        protected override void despuesDeEscribirConfiguracionAlarmas(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirConfiguracionAlarmas(numero, respuesta, c);
        }

        protected override void antesDeLeerAlarmas(byte numero, Correctora c)
        {
            base.antesDeLeerAlarmas(numero, c);
        }

        protected override void despuesDeLeerAlarmas(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerAlarmas(numero, respuesta, c);
        }

        /// <summary>
        /// Serves as the after-hook for function 33, the association read, and forwards to the
        /// base.
        /// </summary>
        protected override void despuesDeSincronizar(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeSincronizar(numero, respuesta, c);
        }

        /// <summary>
        /// The display hooks for functions 81 and 82 forward to the base.
        /// </summary>
        protected override void antesDeLeerConfigDisplay(byte numero, Correctora c)
        {
            base.antesDeLeerConfigDisplay(numero, c);
        }

        protected override void despuesDeLeerConfigDisplay(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerConfigDisplay(numero, respuesta, c);
        }

        protected override void antesDeEnviarConfigDisplay(byte numero, Correctora c)
        {
            base.antesDeEnviarConfigDisplay(numero, c);
        }

        protected override void despuesDeEnviarConfigDisplay(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEnviarConfigDisplay(numero, respuesta, c);
        }

        /// <summary>
        /// The STD and ACT output hooks for functions 48, 49, 54 and 55 forward to the base.
        /// </summary>
        protected override void antesDeLeerConfigSalidaSTD(byte numero, Correctora c)
        {
            base.antesDeLeerConfigSalidaSTD(numero, c);
        }

        protected override void despuesDeLeerConfigSalidaSTD(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerConfigSalidaSTD(numero, respuesta, c);
        }

        protected override void antesDeEscribirConfigSalidaSTD(byte numero, Correctora c)
        {
            base.antesDeEscribirConfigSalidaSTD(numero, c);
        }

        protected override void despuesDeEscribirConfigSalidaSTD(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirConfigSalidaSTD(numero, respuesta, c);
        }

        protected override void antesDeLeerConfigSalidaACT(byte numero, Correctora c)
        {
            base.antesDeLeerConfigSalidaACT(numero, c);
        }

        protected override void despuesDeLeerConfigSalidaACT(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeLeerConfigSalidaACT(numero, respuesta, c);
        }

        protected override void antesDeEscribirConfigSalidaACT(byte numero, Correctora c)
        {
            base.antesDeEscribirConfigSalidaACT(numero, c);
        }

        protected override void despuesDeEscribirConfigSalidaACT(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeEscribirConfigSalidaACT(numero, respuesta, c);
        }

        /// <summary>
        /// After-hook for function 80; it forwards to the base.
        /// </summary>
        protected override void despuesDeResetTotalizados(byte numero, byte[] respuesta, Correctora c)
        {
            base.despuesDeResetTotalizados(numero, respuesta, c);
        }

        /// <summary>
        /// The first-login event is bound straight to base.onLogin in crearHandlers, so this
        /// override is not reached through that event.
        /// </summary>
        protected override void onLogin(Correctora c)
        {
            base.onLogin(c);
        }

        /// <summary>
        /// After-hook for function 1; it forwards to the base.
        /// </summary>
        protected override void despuesDeLogin(byte f, byte[] respuesta, Correctora c)
        {
            base.despuesDeLogin(f, respuesta, c);
        }

        /// <summary>
        /// Target of the model's ErrorConeccion event; it forwards to the base.
        /// </summary>
        protected override void onError()
        {
            base.onError();
        }
        protected override void onGrupoFuncInvalido()
        {
            base.onGrupoFuncInvalido();
        }

        /// <summary>
        /// The group button handlers here keep the base paging, cancel and edit behaviour.
        /// </summary>
        protected override void GrupoPaginaSiguienteClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            base.GrupoPaginaSiguienteClicked(uiGrupo, uiCorrectora);
        }

        protected override void GrupoPaginaAnteriorClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            base.GrupoPaginaAnteriorClicked(uiGrupo, uiCorrectora);
        }

        protected override void GrupoCancelarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            base.GrupoCancelarClicked(uiGrupo, uiCorrectora);
        }

        protected override void GrupoEditado(UIGrupoDeSimples uiGrupo, UIVariableSimple uiVariableSimple, UICorrectora uiCorrector, string nuevoValor)
        {
            base.GrupoEditado(uiGrupo, uiVariableSimple, uiCorrector, nuevoValor);
        }

        /// <summary>
        /// The progress events for the hourly and daily history downloads, subscribed in
        /// crearHandlers, arrive here with elapsed and total counts and go to the base.
        /// </summary>
        protected override void onProgressHistHorario(int elapsed, int total)
        {
            base.onProgressHistHorario(elapsed, total);
        }

        protected override void onProgressHistDiario(int elapsed, int total)
        {
            base.onProgressHistDiario(elapsed, total);
        }

        /// <summary>
        /// The start, cancel and end download events of the history download are routed through
        /// these three forwarders.
        /// </summary>
        protected override void onInicioDescarga()
        {
            base.onInicioDescarga();
        }

        protected override void onDescargaCancelada()
        {
            base.onDescargaCancelada();
        }

        protected override void onFinalDescarga()
        {
            base.onFinalDescarga();
        }

        /// <summary>
        /// Both interface-sync variants pass the frame validation type on to the base.
        /// </summary>
        protected override void sincronizarInterface(TipoValidTrama valTipo)
        {
            base.sincronizarInterface(valTipo);
        }

        protected override void _sincronizarInterface(TipoValidTrama valTipo)
        {
            base._sincronizarInterface(valTipo);
        }

        protected override void crearMenuCalibracion()
        {
            base.crearMenuCalibracion();
        }

        /// <summary>
        /// Keeps the base icons and then adds keys that match the node names this model uses, such
        /// as "Contactos telefónicos", "Modem GPRS" and "SIM 1". Several keys share one image, for
        /// example all five contact entries use the phone image.
        /// </summary>
        protected override void CrearListaIconos()
        {
            base.CrearListaIconos();
            this.listaIconos.Images.Add("Producto", Resources.product_m);
            this.listaIconos.Images.Add("Contactos telefónicos", Resources.phone_book);
            this.listaIconos.Images.Add("Contacto 1", Resources.phone);
            this.listaIconos.Images.Add("Contacto 2", Resources.phone);
            this.listaIconos.Images.Add("Contacto 3", Resources.phone);
            this.listaIconos.Images.Add("Contacto 4", Resources.phone);
            this.listaIconos.Images.Add("Contacto 5", Resources.phone);
            this.listaIconos.Images.Add("Asignación de contactos a alarmas", Resources.email_go);
            this.listaIconos.Images.Add("Temperatura", Resources.icoCalibracionTemperatura);
            this.listaIconos.Images.Add("Envío de SMS", Resources.phone_numbers);
            this.listaIconos.Images.Add("Presión 1", Resources.icoCalibracionPresion);
            this.listaIconos.Images.Add("Presión 2", Resources.icoCalibracionPresion);
            this.listaIconos.Images.Add("Nivel", Resources.level);
            this.listaIconos.Images.Add("E-S Digital 1", Resources.binary);
            this.listaIconos.Images.Add("E-S Digital 2", Resources.binary);
            this.listaIconos.Images.Add("Modem GPRS", Resources.modem_gprs);
            this.listaIconos.Images.Add("Web Server", Resources.web_server_2);
            this.listaIconos.Images.Add("SIM 1", Resources.sim);
            this.listaIconos.Images.Add("SIM 2", Resources.sim);
            this.listaIconos.Images.Add("Modo Online", Resources.server_conn);
        }

        /// <summary>
        /// Component setup beyond the designer is left to the base.
        /// </summary>
        protected override void InitMyComponent()
        {
            base.InitMyComponent();
        }

        protected override void crearMenuPruebaHistoricos()
        {
            base.crearMenuPruebaHistoricos();
        }

        /// <summary>
        /// Called by the association and modem handlers above to refresh the menu; it forwards to
        /// the base.
        /// </summary>
        protected override void _syncMenu()
        {
            base._syncMenu();
        }

        protected override void GrupoDescargarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            base.GrupoDescargarClicked(uiGrupo, uiCorrectora);
        }

        protected override void GrupoEditarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            base.GrupoEditarClicked(uiGrupo, uiCorrectora);
        }

        /// <summary>
        /// The calibration and history test menu clicks keep the base behaviour.
        /// </summary>
        protected override void menuIniciarCalibracionClick(object sender, EventArgs e)
        {
            base.menuIniciarCalibracionClick(sender, e);
        }

        protected override void menuVerificarCalibracionClick(object sender, EventArgs e)
        {
            base.menuVerificarCalibracionClick(sender, e);
        }

        protected override void menuPruebaHistoricosClick(object sender, EventArgs e)
        {
            base.menuPruebaHistoricosClick(sender, e);
        }

        /// <summary>
        /// Opens the editor that fits the selected variable; the first matching branch wins, so
        /// order matters. The model variables used for matching are looked up by name on each call.
        /// Only the final, generic branch sets cambioAceptado, so the DNS/IP clearing after the
        /// chain applies only to edits made there. The tree is refreshed at the end in every case.
        /// </summary>
        protected override void editandoVarible(UIVariableSimple vModel, UICorrectora uiControl)
        {
            // Only the generic branch uses this CVT_117 reference, for the units; the other
            // branches read this form's Modelo.
            CVT_117 correct = (CVT_117)uiControl.Modelo;
            UIVariableSimple selectedGridRowTagAsUIVariableSimple = vModel;
            VariableSimple selectedVar = (VariableSimple)selectedGridRowTagAsUIVariableSimple.Modelo;

            VariableSimple correctDate = Modelo.variableSimple("Calendario", "Fecha y hora", "Fecha correctora");
            VariableSimple correctTime = Modelo.variableSimple("Calendario", "Fecha y hora", "Hora correctora");

            VariableSimple admPass = Modelo.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador");
            VariableSimple operPass = Modelo.variableSimple("Cálculo y Sistema", "Contraseña", "Operador");
            VariableSimple admLocalPass = Modelo.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador local");
            VariableSimple operLocalPass = Modelo.variableSimple("Cálculo y Sistema", "Contraseña", "Operador local");

            VariableSimple vol_corregido = Modelo.variableSimple("Actuales", "Totalizados", "Vol. corregido");
            VariableSimple vol_sin_corregir = Modelo.variableSimple("Actuales", "Totalizados", "Vol. s/corregir");
            VariableSimple vol_corregido_mesactual = Modelo.variableSimple("Actuales", "Totalizados", "Vol. corregido mes actual");
            VariableSimple vol_sin_corregir_mesactual = Modelo.variableSimple("Actuales", "Totalizados", "Vol. s/corregir mes actual");

            VariableSimple server_dns = Modelo.variableSimple("Modem GPRS", "Web Server", "ModGPRSServerDNS");
            VariableSimple server_ip = Modelo.variableSimple("Modem GPRS", "Web Server", "ModGPRSServerIp");
            // Stays false unless the generic editor below accepts a change.
            bool cambioAceptado = false;

            // Display variables are toggled in place without a dialog: 0x00 becomes 0x01 and any
            // other value becomes 0x00, so 0x05 becomes 0x00.
            if (selectedVar.Facil.Nombre.Equals("Display") &&
                selectedVar.Grupo.Nombre.Equals("Variables"))
            {
                // The unboxing cast requires Dato to hold a boxed Byte exactly; another numeric
                // type would throw InvalidCastException.
                Byte dato = (Byte)selectedVar.Dato;
                selectedVar.Dato = (dato == (Byte)0x00) ? (Byte)0x01 : (Byte)0x00;
                // This branch reloads the group with recargarGrupoEnEditor, while the dialog
                // branches clear the editor and load the group again.
                recargarGrupoEnEditor(selectedVar.Grupo);
            }
            else if (selectedGridRowTagAsUIVariableSimple.Modelo.CompareTo(correctDate) == 0)
            {
                // The date is held as a float and converted to a DateTime for the dialog, then
                // converted back when accepted. The second argument is true here and false in the
                // time branch.
                UIEditorFecha editorDeFecha = new UIEditorFecha(Utilidades.convertirFecha2DateTime((float)selectedVar.Dato), true);
                editorDeFecha.ShowDialog();
                if (editorDeFecha.CambiosAceptados)
                {
                    selectedVar.Dato = Utilidades.convertirDateTime2Fecha(editorDeFecha.ValorModificado);
                    limpiarEditor();
                    cargarGrupoEnEditor(selectedVar.Grupo);
                }
            }
            else if (selectedGridRowTagAsUIVariableSimple.Modelo.CompareTo(correctTime) == 0)
            {
                // The time branch works the same way, using the hour conversions in both
                // directions.
                UIEditorFecha editorDeHora = new UIEditorFecha(Utilidades.convertirHora2DateTime((float)selectedVar.Dato), false);
                editorDeHora.ShowDialog();
                if (editorDeHora.CambiosAceptados)
                {
                    selectedVar.Dato = Utilidades.convertirDateTime2Hora(editorDeHora.ValorModificado);
                    limpiarEditor();
                    cargarGrupoEnEditor(selectedGridRowTagAsUIVariableSimple.Modelo.Grupo);
                }
            }
            else if (selectedVar.CompareTo(admPass) == 0)
            {
                CVT_117 r_correct = (CVT_117)Modelo;
                // The admin and operator passwords are edited from the model's PasswordAdmin and
                // PasswordOpera properties rather than from the variable's Dato, and 8 is passed
                // as the second argument; the local passwords below pass 4.
                UIEditorPassword editorDeADM = new UIEditorPassword(r_correct.PasswordAdmin, 8);
                editorDeADM.ShowDialog();
                if (editorDeADM.CambiosAceptados)
                {
                    // The accepted text goes back to the model property; the variable's group is
                    // then reloaded so the editor shows the new value.
                    r_correct.PasswordAdmin = editorDeADM.ValorModificado;
                    limpiarEditor();
                    cargarGrupoEnEditor(admPass.Grupo);
                }
            }
            else if (selectedVar.CompareTo(operPass) == 0)
            {
                CVT_117 r_correct = (CVT_117)Modelo;
                UIEditorPassword editorDeADM = new UIEditorPassword(r_correct.PasswordOpera, 8);
                editorDeADM.ShowDialog();
                if (editorDeADM.CambiosAceptados)
                {
                    r_correct.PasswordOpera = editorDeADM.ValorModificado;
                    limpiarEditor();
                    cargarGrupoEnEditor(operPass.Grupo);
                }
            }
            else if (selectedVar.CompareTo(admLocalPass) == 0)
            {
                CVT_117 r_correct = (CVT_117)Modelo;
                // The local passwords are UInt16 on the model. They are shown via ToString and
                // read back with UInt16.Parse, so "1234" becomes 1234. Non-numeric text throws
                // FormatException, and values above 65535 throw OverflowException.
                UIEditorPassword editorDeADM = new UIEditorPassword(r_correct.PasswordAdminLocal.ToString(), 4);
                editorDeADM.ShowDialog();
                if (editorDeADM.CambiosAceptados)
                {
                    r_correct.PasswordAdminLocal = UInt16.Parse(editorDeADM.ValorModificado);
                    limpiarEditor();
                    cargarGrupoEnEditor(admLocalPass.Grupo);
                }
            }
            else if (selectedVar.CompareTo(operLocalPass) == 0)
            {
                CVT_117 r_correct = (CVT_117)Modelo;
                UIEditorPassword editorDeADM = new UIEditorPassword(r_correct.PasswordOperadorLocal.ToString(), 4);
                editorDeADM.ShowDialog();
                if (editorDeADM.CambiosAceptados)
                {
                    // The local operator password follows the same parse rules as the local admin
                    // password above.
                    r_correct.PasswordOperadorLocal = UInt16.Parse(editorDeADM.ValorModificado);
                    limpiarEditor();
                    cargarGrupoEnEditor(operLocalPass.Grupo);
                }
            }
            else if (selectedVar.CompareTo(vol_corregido) == 0 ||
                     selectedVar.CompareTo(vol_sin_corregir) == 0 ||
                     selectedVar.CompareTo(vol_corregido_mesactual) == 0 ||
                     selectedVar.CompareTo(vol_sin_corregir_mesactual) == 0)

            {
                // The four totalizer variables unbox Dato as UInt32, and the editor also receives
                // the variable's name. The accepted value is stored directly, without type
                // conversion.
                UIEditorTotalizado editorTotalizado = new UIEditorTotalizado((UInt32)selectedVar.Dato, selectedVar.Nombre);

                editorTotalizado.ShowDialog();
                if (editorTotalizado.CambiosAceptados)
                {
                    selectedVar.Dato = editorTotalizado.ValorModificado;

                    limpiarEditor();

                    cargarGrupoEnEditor(selectedVar.Grupo);
                }
            }
            else if (selectedVar.Grupo.Nombre.Equals("Cromatografía"))
            {
                // For chromatography, the accepted text is converted to the runtime type of the
                // current Dato, and only the selected grid cell's text is refreshed; the group is
                // not reloaded. A selected row must exist.
                UIEditor editor = new UIEditor(((VariableSimple)selectedGridRowTagAsUIVariableSimple.Modelo));
                editor.ShowDialog();

                if (editor.CambiosAceptados)
                {
                    editor.VariableSimple.Dato = Utilidades.convertirAObjecto(editor.ValorModificado, editor.VariableSimple.Dato.GetType());
                    GridEditoresDeVariables.SelectedRows[0].Cells[1].Value = vModel.Representacion();
                }
            }
            else
            {
                // Generic branch. The selected row index is read before the editor is cleared and
                // reloaded, and it is used afterwards to scroll back and reselect the same
                // position; -1, when no row is selected, skips that step.
                UIEditor editor = new UIEditor(((VariableSimple)selectedGridRowTagAsUIVariableSimple.Modelo));
                editor.ShowDialog();
                cambioAceptado = editor.CambiosAceptados;
                int ultimo_grid_seleccionado = (uiControl.GridEditoresDeVariables.SelectedRows.Count > 0) ?
                    uiControl.GridEditoresDeVariables.SelectedRows[0].Index : -1;
                if (editor.CambiosAceptados)
                {
                    // The edited text is converted to the type Dato already holds, so the variable
                    // keeps its type.
                    editor.VariableSimple.Dato = Utilidades.convertirAObjecto(editor.ValorModificado, editor.VariableSimple.Dato.GetType());
                    limpiarEditor();
                    cargarGrupoEnEditor(editor.VariableSimple.Grupo);
                    // If the edited variable is one of the model's unit variables, its byte is
                    // also copied to the matching UnidadesDe property. These checks use Equals,
                    // while the branches above use CompareTo.
                    if (selectedGridRowTagAsUIVariableSimple.Modelo.Equals(correct.varUnidadDePresion))
                    {
                        correct.UnidadesDePresion = (Byte)((VariableSimple)selectedGridRowTagAsUIVariableSimple.Modelo).Dato;
                    }
                    else if (selectedGridRowTagAsUIVariableSimple.Modelo.Equals(correct.varUnidadDeTemperatura))
                    {
                        correct.UnidadesDeTemperatura = (Byte)((VariableSimple)selectedGridRowTagAsUIVariableSimple.Modelo).Dato;
                    }
                    else if (selectedGridRowTagAsUIVariableSimple.Modelo.Equals(correct.varUnidadDeVolumen))
                    {
                        correct.UnidadesDeVolumen = (Byte)((VariableSimple)selectedGridRowTagAsUIVariableSimple.Modelo).Dato;
                    }

                    // Restores the position: with row 7 selected before the edit, the grid clears
                    // its selection, scrolls so row 7 is first displayed and selects it again. The
                    // reloaded grid must still have at least that many rows.
                    if (ultimo_grid_seleccionado >= 0)
                    {
                        uiControl.GridEditoresDeVariables.ClearSelection();
                        uiControl.GridEditoresDeVariables.FirstDisplayedScrollingRowIndex = ultimo_grid_seleccionado;
                        uiControl.GridEditoresDeVariables.Rows[ultimo_grid_seleccionado].Selected = true;
                    }
                }

            }
            // A DNS server and an IP server are kept mutually exclusive. Accepting a DNS edit
            // blanks and syncs the IP variable and clears the cell of the row just above the
            // selected one. If DNS sits at row 4, row 3 is cleared. The match is by variable name
            // only.
            if (cambioAceptado && selectedGridRowTagAsUIVariableSimple.Modelo.Nombre.Equals(server_dns.Nombre))
            {
                server_ip.Dato = "";
                server_ip.sincronizar();

                int ultimo_grid_seleccionado = this.GridEditoresDeVariables.SelectedRows[0].Index - 1;
                GridEditoresDeVariables.Rows[ultimo_grid_seleccionado].Cells[1].Value = "";
            }

            // The reverse case: accepting an IP edit blanks the DNS variable and clears the cell
            // of the row just below, Index + 1.
            if (cambioAceptado && selectedGridRowTagAsUIVariableSimple.Modelo.Nombre.Equals(server_ip.Nombre))
            {
                server_dns.Dato = "";
                server_dns.sincronizar();

                int ultimo_grid_seleccionado = this.GridEditoresDeVariables.SelectedRows[0].Index + 1;
                GridEditoresDeVariables.Rows[ultimo_grid_seleccionado].Cells[1].Value = "";
            }


            // Runs whether or not any dialog accepted a change.
            syncGruposEnArbol();
        }

        /// <summary>
        /// Does not call the base. When guardar is true, it runs the group's write function with
        /// the model's write timeout and CRC16 frame validation, so the registered before and after
        /// hooks for that function fire. The tree is refreshed whether or not anything was sent.
        /// </summary>
        protected override void grupoModificado(Grupo g, Correctora c, Boolean guardar)
        {
            if (guardar)
            {
                c.ejecutarFuncion(g.FuncionEscritura, c.TimeOutEscritura, TipoValidTrama.CRC16);
            }
            syncGruposEnArbol();
        }

        /// <summary>
        /// The send button keeps the base behaviour.
        /// </summary>
        protected override void GrupoEnviarClicked(UIGrupo uiGrupo, UICorrectora uiCorrectora)
        {
            base.GrupoEnviarClicked(uiGrupo, uiCorrectora);
        }

        protected override void onDibujarVariable(Variable v, DataGridViewRow selectedRow, DataGridViewCellPaintingEventArgs e)
        {
            base.onDibujarVariable(v, selectedRow, e);
        }

        /// <summary>
        /// Sets the editor mode from the node type, using exact type checks, so subclasses of
        /// Facilidad or Grupo do not match. The "Asignación de contactos a alarmas" facility and
        /// the "Envío de SMS" group pass true, and any other Grupo passes false. Other facilities
        /// and other node types leave the mode unchanged. The base handler runs afterwards in every
        /// case.
        /// </summary>
        protected override void nodoSeleccionado(object o)
        {
            if (o.GetType() == typeof(Facilidad))
            {
                if ((o as Facilidad).Nombre == "Asignación de contactos a alarmas")
                    iniciarEditorDeVariables(true);
            }
            if (o.GetType() == typeof(Grupo))
            {
                Grupo g = o as Grupo;
                if (g != null && g.Nombre.Equals("Envío de SMS"))
                {
                    iniciarEditorDeVariables(true);
                }
                else iniciarEditorDeVariables(false);
            }
            base.nodoSeleccionado(o);
        }
        /// <summary>
        /// The initial configuration load is left entirely to the base.
        /// </summary>
        public override void cargarConfiguracionInicial()
        {
            base.cargarConfiguracionInicial();
        }
    }
}
