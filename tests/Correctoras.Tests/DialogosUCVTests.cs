/*
 * Tests the alarm-limit dialog and the chromatography normalization dialog against a simulated
 * UCV-117 2.00, and one case on 1.03. alAbrirse and mostrar use WinForms timers, which tick on the
 * UI thread inside a modal dialog's message loop. That lets the test act on a dialog while
 * ShowDialog or a menu action is blocking. Both helpers close stray forms and dispose the dialog
 * after a timeout, so a dialog left open ends the test with a failure instead of a hang. The
 * round-trip tests send, change a value locally and download, so the asserts reflect device data.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.enums;
using Correctoras.src.core.ModelUCV;
using Correctoras.src.core.ModelUCV.Alarmas;
using Correctoras.src.forms;
using Correctoras.src.forms.UCV;
using Correctoras.src.forms.UIUCV;
using Xunit;
using static Correctoras.Tests.Pantallas;

namespace Correctoras.Tests
{
    /// <summary>
    /// Configuración de alarmas (UIConfiguracionAlarma, fn 67/66) y normalización de la
    /// cromatografía antes de enviarla (UICromaNormVer02, fn 4/5) con la UCV-117 2.00 simulada.
    /// </summary>
    public class DialogosUCVTests
    {
        /// <summary>Abre la ventana 2.00 como Program.cs, espera que lea la configuración, corre la prueba y la cierra.</summary>
        private static void conVentana(Action<UIUCV_117_Ver02, UCV_117_Ver02> prueba)
        {
            // The model is cast to the 2.00 type so each test gets typed access to its alarm and
            // chromatography members.
            Pantallas.conVentana("UCV-117 2.00", p => new UIUCV_117_Ver02(p, Equipo.Clave, false),
                w => prueba(w, (UCV_117_Ver02)w.Modelo));
        }

        /// <summary>
        /// Cuando se abra el diálogo del tipo T (que cumpla cual), hace sobre él lo que haría el usuario (una vez).
        /// Si a los 5 s sigue abierto (p. ej. con un mensaje de error encima) lo cierra, para que la prueba falle sin colgarse.
        /// </summary>
        private static void alAbrirse<T>(Action<T> usuario, Func<T, bool> cual = null) where T : Form
        {
            // The helper polls every 100 ms for the first open form of type T that matches the
            // filter, which defaults to any form of T. Polling stops once a form is found, so
            // usuario runs only once.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(cual ?? (x => true));
                if (f == null) return;
                t.Stop();
                t.Dispose();
                // The guard is started before usuario runs, so it also covers an action that opens
                // further modal forms.
                Timer guardia = new Timer { Interval = 5000 };
                guardia.Tick += delegate
                {
                    guardia.Dispose();
                    if (!f.Visible) return;
                    // Main windows and f are spared. ToList copies the set first, because closing
                    // forms changes OpenForms during the loop.
                    foreach (Form otro in Application.OpenForms.Cast<Form>().Where(o => o != f && !(o is UICorrectora)).ToList())
                        otro.Close();
                    // Disposing f makes its blocked ShowDialog return.
                    f.Dispose();
                };
                guardia.Start();
                usuario(f);
            };
            t.Start();
        }

        /// <summary>Muestra el diálogo y, ya abierto, hace lo que haría el usuario; el diálogo debe cerrarse.</summary>
        private static DialogResult mostrar(Form f, Action usuario)
        {
            // An exception thrown inside the tick is stored and rethrown after ShowDialog returns,
            // so it fails the test on the calling thread.
            Exception error = null;
            bool hecho = false;
            Timer t = new Timer { Interval = 200 };
            t.Tick += delegate
            {
                if (!hecho)
                {
                    hecho = true;
                    // After the user action, the dialog has 3 s to close. A second tick means it
                    // stayed open.
                    t.Interval = 3000;
                    try { usuario(); }
                    catch (Exception ex) { error = ex; }
                    return;
                }
                t.Stop();
                // An earlier exception from usuario is kept in preference to the timeout error.
                error = error ?? new InvalidOperationException(f.Name + " no se cerró");
                foreach (Form otro in Application.OpenForms.Cast<Form>().Where(o => o != f).ToList())
                    otro.Close();                                       // un mensaje que quedó abierto
                f.Dispose();
            };
            t.Start();
            // If the dialog closes before the second tick, the timer is disposed here and never
            // fires again.
            DialogResult r = f.ShowDialog();
            t.Dispose();
            if (error != null) throw error;
            return r;
        }

        private static UICromaNorm normalizacion(Correctora c)
        {
            // The 2.00 normalization form is loaded by its full type name from the assembly of
            // UICromaNorm and constructed with the model.
            Type ver02 = typeof(UICromaNorm).Assembly.GetType("Correctoras.src.forms.UICromaNormVer02");
            return (UICromaNorm)Activator.CreateInstance(ver02, c);
        }

        [Fact]
        public void LimitesDeAlarmaEditadosSeEnvianYSeLeenDelEquipo()
        {
            conVentana((w, c) =>
            {
                ConfiguracionAlarma cfg = c.ConfiguracionAlarma;
                bool aceptado = false;
                alAbrirse<UIConfiguracionAlarma>(f =>
                {
                    DataGridView g = porNombre<DataGridView>(f, "gridAlarmas");
                    // One cell uses a decimal comma ("1,5") and another a dot ("45.25"). The
                    // asserts expect both to become 1.5 and 45.25.
                    g.Rows[(int)MagnitudAlarma.Presion].Cells[1].Value = "1,5";
                    g.Rows[(int)MagnitudAlarma.Temperatura].Cells[2].Value = "45.25";
                    g.Rows[(int)MagnitudAlarma.EntradaDI].Cells[4].Value = "NC";
                    g.Rows[(int)MagnitudAlarma.Qstd].Cells[5].Value = "Activa";
                    porNombre<Button>(f, "btnAceptar").PerformClick();
                    // HuboCambios is read right after Aceptar, while the form still exists.
                    aceptado = f.HuboCambios;
                });
                menuContextual(w, cfg.Grupo, "Editar");
                Assert.True(aceptado);
                Assert.True(cfg.modificada());

                menuContextual(w, cfg.Grupo, "Enviar");
                // A local change after sending makes sure the download really replaces it with the
                // device's value.
                cfg.CambiarMinimo(MagnitudAlarma.Presion, -1f);
                menuContextual(w, cfg.Grupo, "Descargar");

                // The configuration is taken from the model again after the download before the
                // values are checked.
                cfg = c.ConfiguracionAlarma;
                Assert.Equal(1.5f, cfg.Minimo(MagnitudAlarma.Presion));
                Assert.Equal(45.25f, cfg.Maximo(MagnitudAlarma.Temperatura));
                Assert.Equal("NC", cfg.ObtenerUnidad(MagnitudAlarma.EntradaDI));
                Assert.Equal("Activa", cfg.ActivacionDO(MagnitudAlarma.Qstd));
            });
        }

        [Fact]
        public void LimitesDeAlarmaDel103EditadosSeEnvianYSeLeenDelEquipo()
        {
            Pantallas.conVentana("UCV-117 1.03", p => new UIUCV_117(p, Equipo.Clave, false), w =>
            {
                ConfigAlarmas cfg = ((UCV_117)w.Modelo).ConfiguracionAlarmas;
                alAbrirse<UIConfiguracionAlarma>(f =>
                {
                    DataGridView g = porNombre<DataGridView>(f, "gridAlarmas");
                    g.Rows[(int)ConfigAlarmas.ENTRADAS.PRESION].Cells[1].Value = "1,5";
                    g.Rows[(int)ConfigAlarmas.ENTRADAS.QSTD].Cells[2].Value = "900.25";
                    porNombre<Button>(f, "btnAceptar").PerformClick();
                });
                menuContextual(w, cfg.Grupo, "Editar");
                Assert.True(cfg.modificada());

                menuContextual(w, cfg.Grupo, "Enviar");
                // The minimum is indexed by the int value of the enum entry, not by the enum.
                cfg.cambiarMinimo((int)ConfigAlarmas.ENTRADAS.PRESION, -1f);
                menuContextual(w, cfg.Grupo, "Descargar");

                Assert.Equal(1.5f, cfg.minimo((int)ConfigAlarmas.ENTRADAS.PRESION));
                Assert.Equal(900.25f, cfg.maximo((int)ConfigAlarmas.ENTRADAS.QSTD));
            });
        }

        [Fact]
        public void AceptarSinEditarNoMarcaCambios()
        {
            // The last argument sets the model to work offline, so no device is involved.
            UCV_117_Ver02 c = new UCV_117_Ver02("COM1", 9600, 8, Parity.None, StopBits.One, true);
            ConfiguracionAlarma cfg = c.ConfiguracionAlarma;
            // Eight entries with distinct limits are filled in, e.g. i = 3 gives minimum 0.3 and
            // maximum 13.7. sincronizar then sets the baseline that modificada compares with.
            for (int i = 0; i < 8; i++)
                cfg.AgregarEntrada((MagnitudAlarma)i, 0.1f * i, 10.7f + i, "", cfg.ValorConfigDO(i, 0x81));
            cfg.CambiarUnidad(MagnitudAlarma.EntradaDI, "NA");
            cfg.sincronizar();

            UIConfiguracionAlarma frm = new UIConfiguracionAlarma(cfg);
            Assert.Equal(DialogResult.OK, mostrar(frm, () => porNombre<Button>(frm, "btnAceptar").PerformClick()));
            // Accepting without edits must return OK yet report no changes and leave the
            // configuration unmodified.
            Assert.False(frm.HuboCambios);
            Assert.False(cfg.modificada());
        }

        [Fact]
        public void CromatografiaQueNoSuma100SeNormalizaDeAmbasFormasAntesDeEnviarse()
        {
            conVentana((w, c) =>
            {
                // AGA8 is selected first, before the chromatography is sent.
                c.variableSimple("Cálculo y Sistema", "Calculo Fpv", "Método de Cálculo Fpv").Dato = (byte)UCV_117_Ver02.TipoMetodoCalculo.AGA8;
                Grupo croma = c.cromatografia();
                VariableSimple metano = (VariableSimple)croma.variable("Metano");
                VariableSimple etano = (VariableSimple)croma.variable("Etano");

                foreach (string boton in new[] { "btnForzarNorm", "btnNormalMet" })
                {
                    // Each pass adds 2 % to ethane, so the second pass starts from the device's
                    // normalized values plus 2.
                    etano.Dato = (float)etano.Dato + 2f;                    // suma 102 %
                    float[] antes = croma.Variables.Select(v => (float)((VariableSimple)v).Dato).ToArray();
                    // The sum is captured before sending. The expected values below are derived
                    // from it.
                    float suma = c.noNormalizado();
                    DialogResult r = DialogResult.None;
                    alAbrirse<UICromaNorm>(f =>
                    {
                        porNombre<Button>(f, boton).PerformClick();
                        r = f.DialogResult;
                    });
                    menuContextual(w, croma, "Enviar");
                    Assert.Equal(DialogResult.OK, r);

                    // Methane is zeroed locally so that only a download from the device can
                    // restore the checked values.
                    metano.Dato = 0f;
                    menuContextual(w, croma, "Descargar");

                    Assert.Equal(100.0, c.noNormalizado(), 2);
                    for (int i = 0; i < antes.Length; i++)
                    {
                        VariableSimple v = (VariableSimple)croma.Variables[i];
                        // SPRG never changes. Forced normalization scales every other component by
                        // 100/sum, while the methane method puts the whole gap on methane. For
                        // example, a sum of 102 with methane at 90 leaves methane at 88.
                        float esperado = v.Nombre == "SPRG" ? antes[i]
                            : boton == "btnForzarNorm" ? antes[i] * 100f / suma
                            : v == metano ? antes[i] + 100f - suma : antes[i];
                        Assert.True(Math.Abs(esperado - (float)v.Dato) < 0.0005f, boton + ", " + v.Nombre + ": " + v.Dato + " <> " + esperado);
                    }
                }
            });
        }

        [Fact]
        public void NormalizacionImposibleOCanceladaNoDevuelveOkNiCambiaLaCromatografia()
        {
            UCV_117_Ver02 c = new UCV_117_Ver02("COM1", 9600, 8, Parity.None, StopBits.One, true);
            // All components are set to 0, then methane to 10 and ethane to 110, for a sum of 120.
            foreach (VariableSimple v in c.cromatografia().Variables) v.Dato = 0f;
            ((VariableSimple)c.cromatografia().variable("Metano")).Dato = 10f;
            ((VariableSimple)c.cromatografia().variable("Etano")).Dato = 110f;      // por metano quedaría en -10 %

            UICromaNorm frm = normalizacion(c);
            Assert.Equal(DialogResult.Cancel, mostrar(frm, () =>
            {
                // The error message is closed when it appears. The filter excludes frm so the
                // normalization dialog itself stays open.
                alAbrirse<Form>(f => f.Close(), f => f != frm);         // el mensaje de error
                porNombre<Button>(frm, "btnNormalMet").PerformClick();
                // Closing with the window's X must leave the dialog visible and not OK. Only
                // Cancelar ends it, with Cancel.
                frm.Close();                                            // la cruz de la ventana
                Assert.True(frm.Visible);
                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                porNombre<Button>(frm, "btnCancelar").PerformClick();
            }));
            // The sum is still 120, showing that neither button press nor cancelling changed the
            // components.
            Assert.Equal(120f, c.noNormalizado());
        }
    }
}
