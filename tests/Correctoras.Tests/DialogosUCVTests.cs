using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelUCV;
using Correctoras.src.core.ModelUCV.Alarmas;
using Correctoras.src.forms;
using Correctoras.src.forms.UIUCV;
using Xunit;

namespace Correctoras.Tests
{
    /// <summary>
    /// Configuración de alarmas (UIConfiguracionAlarma, fn 67/66) y normalización de la
    /// cromatografía antes de enviarla (UICromaNormVer02, fn 4/5) con la UCV-117 2.00 simulada.
    /// </summary>
    public class DialogosUCVTests
    {
        private static UCV_117_Ver02 conectar(Equipo e)
        {
            UCV_117_Ver02 c = new UCV_117_Ver02(e.Puerto, 9600, 8, Parity.None, StopBits.One, false, TipoValidTrama.LRC);
            c.conectar(e.Puerto);
            Equipo.Ejecutar(c, 1, () => c.login(Equipo.Clave));
            return c;
        }

        private static T control<T>(Form f, string nombre) where T : Control
        {
            return (T)f.Controls.Find(nombre, true)[0];
        }

        /// <summary>Muestra el diálogo y, ya abierto, hace lo que haría el usuario; el diálogo debe cerrarse.</summary>
        private static DialogResult mostrar(Form f, Action usuario)
        {
            Exception error = null;
            bool hecho = false;
            Timer t = new Timer { Interval = 200 };
            t.Tick += delegate
            {
                if (!hecho)
                {
                    hecho = true;
                    t.Interval = 3000;
                    try { usuario(); }
                    catch (Exception ex) { error = ex; }
                    return;
                }
                t.Stop();
                error = error ?? new InvalidOperationException(f.Name + " no se cerró");
                f.Dispose();
            };
            t.Start();
            DialogResult r = f.ShowDialog();
            t.Dispose();
            if (error != null) throw error;
            return r;
        }

        private static UICromaNorm normalizacion(Correctora c)
        {
            Type ver02 = typeof(UICromaNorm).Assembly.GetType("Correctoras.src.forms.UICromaNormVer02");
            return (UICromaNorm)Activator.CreateInstance(ver02, c);
        }

        [Fact]
        public void LimitesDeAlarmaEditadosSeEscribenYSeLeenDelEquipo()
        {
            using (Equipo e = new Equipo("UCV-117 2.00"))
            {
                UCV_117_Ver02 c = conectar(e);
                Equipo.Ejecutar(c, 0x42, () => c.leerConfiguracionAlarmas());
                ConfiguracionAlarma cfg = c.ConfiguracionAlarma;

                UIConfiguracionAlarma frm = new UIConfiguracionAlarma(cfg);
                DialogResult r = mostrar(frm, () =>
                {
                    DataGridView g = control<DataGridView>(frm, "gridAlarmas");
                    g.Rows[(int)MagnitudAlarma.Presion].Cells[1].Value = "1,5";
                    g.Rows[(int)MagnitudAlarma.Temperatura].Cells[2].Value = "45.25";
                    g.Rows[(int)MagnitudAlarma.EntradaDI].Cells[4].Value = "NC";
                    g.Rows[(int)MagnitudAlarma.Qstd].Cells[5].Value = "Activa";
                    control<Button>(frm, "btnAceptar").PerformClick();
                });
                Assert.Equal(DialogResult.OK, r);
                Assert.True(frm.HuboCambios);
                Assert.True(cfg.modificada());

                Equipo.Ejecutar(c, cfg.Grupo.FuncionEscritura);
                cfg.CambiarMinimo(MagnitudAlarma.Presion, -1f);
                Equipo.Ejecutar(c, 0x42, () => c.leerConfiguracionAlarmas());
                c.desconectar();

                cfg = c.ConfiguracionAlarma;
                Assert.Equal(1.5f, cfg.Minimo(MagnitudAlarma.Presion));
                Assert.Equal(45.25f, cfg.Maximo(MagnitudAlarma.Temperatura));
                Assert.Equal("NC", cfg.ObtenerUnidad(MagnitudAlarma.EntradaDI));
                Assert.Equal("Activa", cfg.ActivacionDO(MagnitudAlarma.Qstd));
            }
        }

        [Fact]
        public void AceptarSinEditarNoMarcaCambios()
        {
            UCV_117_Ver02 c = new UCV_117_Ver02("COM1", 9600, 8, Parity.None, StopBits.One, true);
            ConfiguracionAlarma cfg = c.ConfiguracionAlarma;
            for (int i = 0; i < 8; i++)
                cfg.AgregarEntrada((MagnitudAlarma)i, 0.1f * i, 10.7f + i, "", cfg.ValorConfigDO(i, 0x81));
            cfg.CambiarUnidad(MagnitudAlarma.EntradaDI, "NA");
            cfg.sincronizar();

            UIConfiguracionAlarma frm = new UIConfiguracionAlarma(cfg);
            Assert.Equal(DialogResult.OK, mostrar(frm, () => control<Button>(frm, "btnAceptar").PerformClick()));
            Assert.False(frm.HuboCambios);
            Assert.False(cfg.modificada());
        }

        [Fact]
        public void CromatografiaQueNoSuma100SeNormalizaDeAmbasFormasAntesDeEnviarse()
        {
            using (Equipo e = new Equipo("UCV-117 2.00"))
            {
                UCV_117_Ver02 c = conectar(e);
                Equipo.Ejecutar(c, 3);
                Equipo.Ejecutar(c, 5, () => c.leerCromatografia());
                Grupo croma = c.cromatografia();
                VariableSimple metano = (VariableSimple)croma.variable("Metano");
                VariableSimple etano = (VariableSimple)croma.variable("Etano");

                foreach (string boton in new[] { "btnForzarNorm", "btnNormalMet" })
                {
                    etano.Dato = (float)etano.Dato + 2f;                    // suma 102 %
                    float[] antes = croma.Variables.Select(v => (float)((VariableSimple)v).Dato).ToArray();
                    float suma = c.noNormalizado();
                    Assert.False(c.estaNormalizadaCroma(suma));

                    UICromaNorm frm = normalizacion(c);
                    Assert.Equal(DialogResult.OK, mostrar(frm, () => control<Button>(frm, boton).PerformClick()));
                    string error;
                    Assert.True(c.puedeEscribirCromatografia(out error), error);

                    Equipo.Ejecutar(c, 4, () => c.escribirCromatografia());
                    metano.Dato = 0f;
                    Equipo.Ejecutar(c, 5, () => c.leerCromatografia());

                    Assert.Equal(100.0, c.noNormalizado(), 2);
                    for (int i = 0; i < antes.Length; i++)
                    {
                        VariableSimple v = (VariableSimple)croma.Variables[i];
                        float esperado = v.Nombre == "SPRG" ? antes[i]
                            : boton == "btnForzarNorm" ? antes[i] * 100f / suma
                            : v == metano ? antes[i] + 100f - suma : antes[i];
                        Assert.True(Math.Abs(esperado - (float)v.Dato) < 0.0005f, v.Nombre + ": " + v.Dato + " <> " + esperado);
                    }
                }
                c.desconectar();
            }
        }

        [Fact]
        public void CancelarLaNormalizacionDevuelveCancelYNoTocaLaCromatografia()
        {
            UCV_117_Ver02 c = new UCV_117_Ver02("COM1", 9600, 8, Parity.None, StopBits.One, true);
            foreach (VariableSimple v in c.cromatografia().Variables) v.Dato = 0f;
            ((VariableSimple)c.cromatografia().variable("Metano")).Dato = 90f;

            UICromaNorm frm = normalizacion(c);
            Assert.Equal(DialogResult.Cancel, mostrar(frm, () => control<Button>(frm, "btnCancelar").PerformClick()));
            Assert.Equal(90f, c.noNormalizado());
        }
    }
}
