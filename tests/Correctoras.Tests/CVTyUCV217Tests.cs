using System;
using System.IO.Ports;
using Correctoras.src.core;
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
                try { prueba(c); }
                finally { c.desconectar(); }
            }
        }

        private static void conCVT(Action<CVT_117> prueba)
        {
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
                telefono.Dato = "1145556677".PadRight(20);   // los textos del equipo tienen largo fijo (UIEditor)
                nombre.Dato = "Guardia".PadRight(32);
                Equipo.Ejecutar(cvt, 0x22, () => cvt.ejecutarFuncion(contacto.FuncionEscritura));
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
                Equipo.Ejecutar(cvt, 1, () => cvt.login("87654321"));   // clave de operador: el equipo responde 0
                Assert.True(cvt.HayUsuarioLogueado);
                Equipo.Ejecutar(cvt, 1, () => cvt.login("00000000"));
                Assert.False(cvt.HayUsuarioLogueado);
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

                id.Dato = "Planta Norte".PadRight(24);
                Equipo.Ejecutar(ucv, 2, () => ucv.ejecutarFuncion(id.Grupo.FuncionEscritura, ucv.TipoValidacionTrama));
                id.Dato = "";
                Equipo.Ejecutar(ucv, 3);

                Assert.Equal("Planta Norte", id.Dato.ToString().TrimEnd());
            });
        }
    }
}
