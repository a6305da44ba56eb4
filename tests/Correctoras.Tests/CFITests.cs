/*
 * Drives the CFI-117 and CFI-103 windows against a simulated device. Each test gives mostrar a
 * window factory and a series of steps. A step returns false while the window or dialog is not
 * ready yet, and returns true once it has clicked or checked something. The steps use the model's
 * state, menu captions, dialog titles and control texts, so they act only once the prior action
 * has visibly taken effect.
 */
using System.Globalization;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;
using Correctoras.src.forms.UICFI103;
using Correctoras.src.forms.UICFI117;
using Xunit;
using static Correctoras.Tests.Pantallas;

namespace Correctoras.Tests
{
    /// <summary>
    /// Ventanas CFI-117 y CFI-103 contra el equipo simulado, manejadas por sus menús y diálogos.
    /// </summary>
    public class CFITests
    {
        [Fact]
        public void Cfi117IniciaSesionYLeeSuConfiguracion()
        {
            // The step waits until the window is free and the pressure curve has its 5 points,
            // which marks that the configuration has been read.
            using (Equipo equipo = new Equipo("CFI-117 3.1"))
                mostrar(() => new UICFI_117(equipo.Puerto, Equipo.Clave, false),
                    w => libre(w) && ((CFI_117)w.Modelo).CalibracionPresion.Items.Count == 5,
                    w =>
                    {
                        CFI_117 c = (CFI_117)w.Modelo;
                        Assert.Equal(1.01325f, (float)c.PresionBase.Dato);
                        Assert.StartsWith("CFI-117 equipo", c.ID);
                        Assert.EndsWith("Conectado", w.Text);
                        return true;
                    });
        }

        [Fact]
        public void Cfi117VerificacionDePresionLeeLaPresionDelEquipo()
        {
            // NaN start values make the asserts fail if the steps never record a reading.
            float medido = float.NaN, leido = float.NaN;
            using (Equipo equipo = new Equipo("CFI-117 3.1"))
                mostrar(() => new UICFI_117(equipo.Puerto, Equipo.Clave, false),
                    w => libre(w) && ((CFI_117)w.Modelo).CalibracionPresion.Items.Count == 5 && pulsar(w, "Congelar Presión"),
                    w => libre(w) && ((CFI_117)w.Modelo).PresionCongelada && pulsar(w, "Verificar calibración"),
                    w =>
                    {
                        Form d = dialogo(f => f.Text == "Verificación de presión...");
                        if (d == null || w.Modelo.Ocupada) return false;     // fecha y hora leídas
                        // The instantaneous pressure variable is overwritten with -1. A
                        // verification that reused the cached value would then report -1, which
                        // the asserts at the end reject.
                        w.Modelo.variableSimple("Actuales", "Instant", "Pres_Inst_Valor").Dato = -1f;
                        control<TextBox>(d).Text = "3";
                        control<Button>(d, "Verificar").PerformClick();
                        return true;
                    },
                    w =>
                    {
                        Form d = dialogo(f => f.Text == "Verificación de presión...");
                        ListView sumario = control<ListView>(d);
                        if (sumario.Items.Count == 0) return false;
                        // The first summary row's second column holds the measured value. It is
                        // parsed with the invariant culture, so the decimal point is a dot.
                        medido = float.Parse(sumario.Items[0].SubItems[1].Text, CultureInfo.InvariantCulture);
                        leido = ((CFI_117)w.Modelo).PresionValor;
                        // Reiniciar is pressed before Cerrar, so the dialog closes from a reset
                        // state.
                        control<Button>(d, "Reiniciar").PerformClick();
                        control<Button>(d, "Cerrar").PerformClick();
                        return true;
                    });
            Assert.NotEqual(-1f, leido);
            // The measured value must match the model's pressure to 3 decimals, and must not be
            // the -1 that was planted.
            Assert.Equal((double)leido, (double)medido, 3);
        }

        [Fact]
        public void Cfi103IniciaSesion()
        {
            using (Equipo equipo = new Equipo("CFI-103 2.5"))
                mostrar(() => new UICFI_103(equipo.Puerto, Equipo.Clave, false),
                    w => w.Modelo.HayUsuarioLogueado && w.Text.EndsWith("Conectado"));
        }

        [Fact]
        public void Cfi103CalibracionDePresionDiferencialEscritaYLeidaDeVuelta()
        {
            // There are five patterns, one for each curve point.
            float[] patrones = { 10.5f, 400f, 900f, 1400f, 1990.25f };
            Calibracion anterior = null;
            CalibracionHistorica leida = null;
            using (Equipo equipo = new Equipo("CFI-103 2.5"))
                mostrar(() => new UICFI_103(equipo.Puerto, Equipo.Clave, false),
                    w =>
                    {
                        CFI_103 c = (CFI_103)w.Modelo;
                        if (!libre(w) || c.CalibracionPresionDiferencial.Items.Count != 5) return false;
                        // The current curve is kept so the test can later check that it was
                        // archived as the previous values.
                        anterior = c.CalibracionPresionDiferencial.Primera;
                        return pulsar(w, "Congelar Presión diferencial");
                    },
                    w => libre(w) && ((CFI_103)w.Modelo).PresionDiferencialCongelada && pulsar(w, "Iniciar calibración"),
                    w =>
                    {
                        Form d = dialogo(f => f.Text == "Calibración de presión diferencial...");
                        if (d == null) return false;
                        Button asignar = control<Button>(d, "Asignar al punto");
                        ListView puntos = control<ListView>(d);
                        for (int i = 0; i < patrones.Length; i++)
                        {
                            puntos.Items[i].Selected = true;
                            control<TextBox>(d).Text = patrones[i].ToString(CultureInfo.InvariantCulture);
                            // The Asignar button stays disabled until an ADC reading arrives. The
                            // whole step then runs again, reselecting each point from the first.
                            if (!asignar.Enabled) return false;                 // aún sin lectura del ADC
                            asignar.PerformClick();
                        }
                        control<Button>(d, "Escribir calibración").PerformClick();
                        return true;
                    },
                    w =>
                    {
                        Form d = dialogo(f => f.Text == "Calibración de presión diferencial...");
                        if (control<Label>(d, "Calibración escrita.") == null) return false;
                        control<Button>(d, "Cerrar").PerformClick();
                        leida = ((CFI_103)w.Modelo).CalibracionPresionDiferencial;
                        // Each value is set to -1 as a marker. The last step waits until point 0
                        // no longer holds -1, which means the values were read back from the
                        // device.
                        for (int i = 0; i < patrones.Length; i++) leida.setValor(i, -1f);
                        ((CFI_103)w.Modelo).leerCalibPresionDiferencial();
                        return true;
                    },
                    w => libre(w) && leida.valor(0) != -1f);
            for (int i = 0; i < patrones.Length; i++)
            {
                Assert.Equal(patrones[i], leida.valor(i));
                // The previous values must equal the curve from before the write, which confirms
                // that the write handler archived it.
                Assert.Equal(anterior.valor(i), leida.valorAnterior(i));
            }
        }
    }
}
