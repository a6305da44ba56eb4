/*
 * Exercises CVT-117 and UCV-217 models directly over a simulated device, without windows.
 * conModelo creates the device and builds the model on its port. It connects, runs the test and
 * disconnects in a finally block while the device is still alive. Each step goes through
 * Equipo.Ejecutar with a function code, sometimes with an action that triggers the exchange and
 * sometimes with the code alone. Most round-trip tests write a value, clear it locally and read it
 * back, so the asserts see only what came from the device.
 */
using System;
using System.IO.Ports;
using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelUCV;
using Xunit;

namespace Correctoras.Tests
{
    public class CVTyUCV217Tests
    {
        private static void conModelo<T>(string modelo, Func<string, T> crear, Action<T> prueba) where T : Correctora
        {
            using (Equipo equipo = new Equipo(modelo))
            {
                T c = crear(equipo.Puerto);
                c.conectar(equipo.Puerto);
                // The disconnect in finally also runs when an assert fails, before the device is
                // disposed.
                try { prueba(c); }
                finally { c.desconectar(); }
            }
        }

        private static void conCVT(Action<CVT_117> prueba)
        {
            // The CVT runs at 115200 baud here and the UCV-217 at 9600, both 8N1 and online.
            conModelo("CVT-117 1.00", p => new CVT_117(p, 115200, 8, Parity.None, StopBits.One, false), prueba);
        }

        private static void conUCV217(Action<UCV_217> prueba)
        {
            conModelo("UCV-217 1.00", p => new UCV_217(p, 9600, 8, Parity.None, StopBits.One, false), prueba);
        }

        [Fact]
        public void CVTAdministradorEscribeUnContactoYLoLeeDeVuelta()
        {
            conCVT(cvt =>
            {
                Equipo.Ejecutar(cvt, 1, () => cvt.login(Equipo.Clave));
                Assert.True(cvt.HayUsuarioLogueado);

                Grupo contacto = cvt.grupo("Contactos telefónicos", "Contacto 2");
                VariableSimple telefono = cvt.variableSimple("Contactos telefónicos", "Contacto 2", "NroTelef2");
                VariableSimple nombre = cvt.variableSimple("Contactos telefónicos", "Contacto 2", "NombreContacto2");
                // The texts are padded to the device's fixed lengths of 20 and 32. The asserts
                // compare them after TrimEnd.
                telefono.Dato = "1145556677".PadRight(20);   // los textos del equipo tienen largo fijo (UIEditor)
                nombre.Dato = "Guardia".PadRight(32);
                Equipo.Ejecutar(cvt, 0x22, () => cvt.ejecutarFuncion(contacto.FuncionEscritura));
                // The values are cleared locally before the read, so the asserts can only pass
                // with data from the device.
                telefono.Dato = "";
                nombre.Dato = "";
                Equipo.Ejecutar(cvt, 0x23, () => cvt.ejecutarFuncion(contacto.FuncionLectura));

                Assert.Equal("1145556677", telefono.Dato.ToString().TrimEnd());
                Assert.Equal("Guardia", nombre.Dato.ToString().TrimEnd());
            });
        }

        [Fact]
        public void CVTIniciaSesionComoOperadorYRechazaOtraClave()
        {
            conCVT(cvt =>
            {
                // A successful operator login sets the logged-in flag. The next login with an
                // unknown password must clear it again.
                Equipo.Ejecutar(cvt, 1, () => cvt.login("87654321"));   // clave de operador: el equipo responde 0
                Assert.True(cvt.HayUsuarioLogueado);
                Equipo.Ejecutar(cvt, 1, () => cvt.login("00000000"));
                Assert.False(cvt.HayUsuarioLogueado);
            });
        }

        [Fact]
        public void CVTEnviaTodaLaConfiguracionYLaLeeDeVuelta()
        {
            conCVT(cvt =>
            {
                Equipo.Ejecutar(cvt, 1, () => cvt.login(Equipo.Clave));
                // The full read runs first so the display and output variables have device values
                // before they are changed.
                Equipo.Ejecutar(cvt, 0x21, () => cvt.leerTodaConfiguracion());
                VariableSimple presion = cvt.variableSimple("Display", "Variables", "Presión");
                VariableSimple duracion = cvt.variableSimple("Salidas Digitales", "Corregido", "Duración");
                Assert.Equal((byte)1, presion.Dato);
                presion.Dato = (byte)0;
                duracion.Dato = (UInt16)5;
                cvt.ConfiguracionAlarma.CambiarMaximo(MagnitudAlarma.Presion, 12f);

                // Writing the whole configuration, with false passed, ends with the rereads noted
                // beside the call.
                Equipo.Ejecutar(cvt, 0x31, () => cvt.escribirTodaConfiguracion(false));   // termina releyendo 0x42, 0x30, 0x31
                // The local values are reverted and a contact is set after the write. The reads
                // below must restore what the device stored, proving that the write reached it.
                presion.Dato = (byte)1;
                duracion.Dato = (UInt16)1;
                VariableSimple contacto = cvt.variableSimple("Asignación de contactos a alarmas", "Envío de SMS", "ContactoTemp_1");
                contacto.Dato = true;                           // el equipo no tiene el contacto 1 asignado
                Equipo.Ejecutar(cvt, 0x51);
                Equipo.Ejecutar(cvt, 0x30);
                Equipo.Ejecutar(cvt, 0x21);

                Assert.Equal((byte)0, presion.Dato);
                Assert.Equal((UInt16)5, duracion.Dato);
                Assert.Equal(12f, cvt.ConfiguracionAlarma.Maximo(MagnitudAlarma.Presion));
                // The contact reads back as false because the device has contact 1 unassigned,
                // even though it was set locally.
                Assert.Equal(false, contacto.Dato);
            });
        }

        [Fact]
        public void CVTGuardaElServidorPorNombreSinIP()
        {
            conCVT(cvt =>
            {
                Equipo.Ejecutar(cvt, 1, () => cvt.login(Equipo.Clave));
                Equipo.Ejecutar(cvt, 0x27);
                Grupo servidor = cvt.grupo("Modem GPRS", "Web Server");
                VariableSimple ip = cvt.variableSimple("Modem GPRS", "Web Server", "ModGPRSServerIp");
                VariableSimple dns = cvt.variableSimple("Modem GPRS", "Web Server", "ModGPRSServerDNS");
                dns.Dato = "medidores.example.com".PadRight(64);
                ip.Dato = "";                                   // la ventana borra la IP al aceptar un nombre
                Equipo.Ejecutar(cvt, 0x26, () => cvt.ejecutarFuncion(servidor.FuncionEscritura));
                dns.Dato = "";
                Equipo.Ejecutar(cvt, 0x27, () => cvt.ejecutarFuncion(servidor.FuncionLectura));

                Assert.Equal("medidores.example.com", dns.Dato.ToString().TrimEnd());
                Assert.Equal("0.0.0.0", ip.Dato);
            });
        }

        [Fact]
        public void UCV217IniciaSesionYLeeSuConfiguracion()
        {
            conUCV217(ucv =>
            {
                Equipo.Ejecutar(ucv, 1, () => ucv.login(Equipo.Clave, ucv.TipoValidacionTrama));
                Assert.True(ucv.HayUsuarioLogueado);
                Equipo.Ejecutar(ucv, 5, () => ucv.leerTodaConfiguracion());

                Assert.Equal("UCV-217 equipo", ucv.variableSimple("Cálculo y Sistema", "ID", "Identificación").Dato.ToString().TrimEnd());
                // The sensor type comes back as text, not as a numeric code.
                Assert.Equal("Relativo", ucv.variableSimple("Cálculo y Sistema", "Equipo", "Tipo de Sensor").Dato);
                Assert.NotNull(ucv.variableSimple("Actuales", "Instantáneos", "Presión auxiliar").Dato);
            });
        }

        [Fact]
        public void UCV217EscribeSuConfiguracionYLaLeeDeVuelta()
        {
            conUCV217(ucv =>
            {
                Equipo.Ejecutar(ucv, 1, () => ucv.login(Equipo.Clave, ucv.TipoValidacionTrama));
                Equipo.Ejecutar(ucv, 3);
                VariableSimple id = ucv.variableSimple("Cálculo y Sistema", "ID", "Identificación");

                // The identification is padded to 24 characters before being written with the
                // group's write function.
                id.Dato = "Planta Norte".PadRight(24);
                Equipo.Ejecutar(ucv, 2, () => ucv.ejecutarFuncion(id.Grupo.FuncionEscritura, ucv.TipoValidacionTrama));
                id.Dato = "";
                Equipo.Ejecutar(ucv, 3);

                Assert.Equal("Planta Norte", id.Dato.ToString().TrimEnd());
            });
        }

        [Fact]
        public void UCV217EnKPaMuestraLasPresionesConvertidasDesdeLaPrimeraLectura()
        {
            using (Equipo equipo = new Equipo("UCV-217 1.00"))
            {
                // The same simulated device serves two sessions, each with a new model instance.
                // The first writes kPa units, and the second checks the very first read after
                // connecting.
                foreach (bool primeraSesion in new[] { true, false })
                {
                    UCV_217 ucv = new UCV_217(equipo.Puerto, 9600, 8, Parity.None, StopBits.One, false);
                    ucv.conectar(equipo.Puerto);
                    try
                    {
                        Equipo.Ejecutar(ucv, 1, () => ucv.login(Equipo.Clave, ucv.TipoValidacionTrama));
                        Equipo.Ejecutar(ucv, 3);
                        VariableSimple pb = ucv.variableSimple("Cálculo y Sistema", "Condiciones Base", "Presión Base");
                        if (primeraSesion)
                        {
                            ucv.UnidadesDePresion = (byte)UCV_117_Ver02.UnidadPresion.KPA;
                            Equipo.Ejecutar(ucv, 2, () => ucv.ejecutarFuncion(pb.Grupo.FuncionEscritura, ucv.TipoValidacionTrama));
                            // continue skips the asserts in the first session. The finally block
                            // still disconnects that instance.
                            continue;
                        }
                        // In the second session, base and atmospheric pressure must already show
                        // 101.325 kPa after read 3, with no earlier read in that session.
                        Assert.Equal(101.325, (float)pb.Dato, 3);
                        Assert.Equal(101.325, (float)ucv.variableSimple("Cálculo y Sistema", "Condiciones Base", "Presión Atmosférica").Dato, 3);
                    }
                    finally { ucv.desconectar(); }
                }
            }
        }
    }
}
