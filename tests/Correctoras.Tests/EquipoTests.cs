/*
 * Integration tests that start a simulated UCV-117 1.03 device on its own port, connect a UCV_117
 * to it and check login, writing and reading back a group, and the device clock. Each test stops
 * the device through using and disconnects in finally. Every exchange goes through
 * Equipo.Ejecutar, which blocks until the handler for the awaited function fires or 15 s pass.
 */
using System;
using System.IO.Ports;
using Correctoras.src.core;
using Xunit;

namespace Correctoras.Tests
{
    public class EquipoTests
    {
        private static UCV_117 conectar(Equipo equipo)
        {
            // The same port name goes to the constructor and to conectar, with 9600 baud, 8 data
            // bits, no parity and one stop bit.
            UCV_117 ucv = new UCV_117(equipo.Puerto, 9600, 8, Parity.None, StopBits.One, false);
            ucv.conectar(equipo.Puerto);
            return ucv;
        }

        [Fact]
        public void LoginConClaveErroneaYConLaCorrecta()
        {
            using (Equipo equipo = new Equipo("UCV-117 1.03"))
            {
                UCV_117 ucv = conectar(equipo);
                try
                {
                    // Both logins wait on function 1, so the wrong key must leave
                    // HayUsuarioLogueado false before the correct key sets it on the same
                    // connection.
                    Equipo.Ejecutar(ucv, 1, () => ucv.login("00000000"));
                    Assert.False(ucv.HayUsuarioLogueado);
                    Equipo.Ejecutar(ucv, 1, () => ucv.login(Equipo.Clave));
                    Assert.True(ucv.HayUsuarioLogueado);
                }
                finally { ucv.desconectar(); }
            }
        }

        [Fact]
        public void GrupoEscritoYLeidoDeVuelta()
        {
            using (Equipo equipo = new Equipo("UCV-117 1.03"))
            {
                UCV_117 ucv = conectar(equipo);
                try
                {
                    Equipo.Ejecutar(ucv, 1, () => ucv.login(Equipo.Clave));
                    // With no action given, Ejecutar runs function 3 through ejecutarFuncion with
                    // the correctora's own TipoValidacionTrama.
                    Equipo.Ejecutar(ucv, 3);
                    Grupo g = ucv.PresionAtmosferica.Grupo;

                    ucv.PresionAtmosferica.Dato = 0.9321f;
                    Equipo.Ejecutar(ucv, g.FuncionEscritura);
                    // Overwriting the local value with 1 makes the exact float check below fail
                    // unless the read really replaced it with what the device stored.
                    ucv.PresionAtmosferica.Dato = 1f;
                    Equipo.Ejecutar(ucv, g.FuncionLectura);

                    Assert.Equal(0.9321f, (float)ucv.PresionAtmosferica.Dato);
                }
                finally { ucv.desconectar(); }
            }
        }

        [Fact]
        public void RelojDelEquipoCambiadoYLeido()
        {
            using (Equipo equipo = new Equipo("UCV-117 1.03"))
            {
                UCV_117 ucv = conectar(equipo);
                try
                {
                    Equipo.Ejecutar(ucv, 1, () => ucv.login(Equipo.Clave));
                    DateTime fijada = new DateTime(2025, 7, 9, 10, 20, 30);
                    ucv.cambiarFecha(Utilidades.convertirDateTime2Fecha(fijada));
                    ucv.cambiarHora(Utilidades.convertirDateTime2Hora(fijada));
                    Equipo.Ejecutar(ucv, 14, () => ucv.escribirFechaHora());
                    // Moving the local date to today means only the read of function 15 can bring
                    // back the fixed date; the 0 to 10 s window allows for the device clock
                    // running between write and read.
                    ucv.cambiarFecha(Utilidades.convertirDateTime2Fecha(DateTime.Today));
                    Equipo.Ejecutar(ucv, 15, () => ucv.leerFechaHora());

                    TimeSpan diferencia = ucv.fechaHora() - fijada;
                    Assert.InRange(diferencia.TotalSeconds, 0, 10);
                }
                finally { ucv.desconectar(); }
            }
        }
    }
}
