/*
 * Drives the UCV-117 and UCV-217 main windows against an Equipo through their tree, grid, editor
 * dialogs and group context menus. It checks that values shown, edited, sent and downloaded agree
 * with the model. Modal dialogs are handled by alAbrirse, which polls with a timer and acts on the
 * dialog once. Its timers sit in the shared pendientes list, and the local conVentana disposes any
 * that never fired when each test ends.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.forms;
using Correctoras.src.forms.UCV;
using Correctoras.src.forms.UIUCV;
using Xunit;
using static Correctoras.Tests.Pantallas;

namespace Correctoras.Tests
{
    /// <summary>
    /// Ventanas principales UCV-117 (1.03 UIUCV_117, 1.05 UIUCV_117_Ver01, 2.00 UIUCV_117_Ver02) contra el equipo
    /// simulado, creadas como las crea Program.selectPort_onConectar y manejadas por su árbol, grilla y menús contextuales.
    /// </summary>
    public class VentanasUCVTests
    {
        /// <summary>Como Pantallas.conVentana, y además descarta los diálogos esperados que no se abrieron.</summary>
        private static void conVentana(string modelo, Func<string, UIUCV_117> crear, Action<UIUCV_117> prueba)
        {
            Pantallas.conVentana(modelo, crear, w =>
            {
                try { prueba(w); }
                finally
                {
                    // Disposing leftovers stops a timer from one test acting on the forms of the
                    // next. The list is static, which relies on tests of one class not running in
                    // parallel, as xUnit does by default.
                    foreach (Timer t in pendientes) t.Dispose();
                    pendientes.Clear();
                }
            });
        }

        /// <summary>Elige el grupo en el árbol, como el usuario.</summary>
        private static void elegir(UICorrectora w, Grupo g)
        {
            TreeNode n = nodo(w, g);
            n.TreeView.SelectedNode = n;
            // DoEvents lets the selection handler fill the grid before the caller reads it.
            Application.DoEvents();
        }

        private static string valorEnGrilla(UICorrectora w, Variable v)
        {
            // Finds the row whose Tag is the variable and returns column 1 as text, or null when
            // the group shown lacks that variable.
            DataGridViewRow fila = w.GridEditoresDeVariables.Rows.Cast<DataGridViewRow>().FirstOrDefault(f => f.Tag == v);
            return fila == null ? null : Convert.ToString(fila.Cells[1].Value);
        }

        private static readonly System.Collections.Generic.List<Timer> pendientes = new System.Collections.Generic.List<Timer>();

        /// <summary>Cuando se abra el diálogo que cumpla la condición, ejecuta la acción sobre él (una vez).</summary>
        private static void alAbrirse(Func<Form, bool> cual, Action<Form> accion)
        {
            Timer t = new Timer { Interval = 100 };
            pendientes.Add(t);
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(cual);
                if (f == null) return;
                // Stopping and disposing before accion ensures it runs only once, even if the
                // matching form is still open on a later tick.
                t.Stop();
                t.Dispose();
                accion(f);
            };
            t.Start();
        }

        [Fact]
        public void Ver200IniciaSesionYMuestraEnArbolYGrillaUnGrupoLeidoDelEquipo()
        {
            conVentana("UCV-117 2.00", p => new UIUCV_117_Ver02(p, Equipo.Clave, false), w =>
            {
                VariableSimple patm = ((UCV_117)w.Modelo).PresionAtmosferica;
                Assert.Equal(1.01325, Convert.ToDouble(patm.Dato), 4);       // valor inicial del equipo simulado

                elegir(w, patm.Grupo);

                Assert.Equal(patm.interpretar(patm.Dato), valorEnGrilla(w, patm));
                Assert.Equal(System.Drawing.Color.Empty, nodo(w, patm.Grupo).ForeColor);   // sin cambios sin enviar
            });
        }

        [Fact]
        public void ValorEditadoYEnviadoSeLeeDeVueltaDelEquipo()
        {
            conVentana("UCV-117 1.05", p => new UIUCV_117_Ver01(p, Equipo.Clave, false), w =>
            {
                VariableSimple patm = ((UCV_117)w.Modelo).PresionAtmosferica;
                elegir(w, patm.Grupo);
                int fila = w.GridEditoresDeVariables.Rows.Cast<DataGridViewRow>().First(f => f.Tag == patm).Index;
                bool editado = false;
                alAbrirse(f => f is UIEditor, f =>
                {
                    f.Controls.Find("textValor", false)[0].Text = "0.95";
                    ((Button)f.Controls.Find("botonAceptar", false)[0]).PerformClick();
                    editado = true;
                });
                // OnCellDoubleClick is invoked through reflection on column 1 of the variable's
                // row, as a user double-click would trigger it.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(w.GridEditoresDeVariables, new object[] { new DataGridViewCellEventArgs(1, fila) });
                // editado is checked right after the call, which relies on the double-click
                // handler returning only once the editor has been accepted.
                Assert.True(editado);
                Assert.Equal(0.95f, (float)patm.Dato);
                Assert.Equal(System.Drawing.Color.Red, nodo(w, patm.Grupo).ForeColor);    // cambio sin enviar

                menuContextual(w, patm.Grupo, UIGrupo.MenuEnviarTexto);
                // Overwriting the local value after sending means 0.95 can only return through the
                // download.
                patm.Dato = 1.2f;
                menuContextual(w, patm.Grupo, UIGrupo.MenuDescargaTexto);

                Assert.Equal(0.95f, (float)patm.Dato);
                // The grid is waited on separately, since it may show the formatted 0.95 later
                // than the model holds it.
                Assert.True(esperar(() => valorEnGrilla(w, patm) == patm.interpretar(0.95f)));
            });
        }

        [Fact]
        public void CromatografiaFueraDeRangoNoSeEnvia()
        {
            conVentana("UCV-117 1.03", p => new UIUCV_117(p, Equipo.Clave, false), w =>
            {
                Grupo croma = w.Modelo.cromatografia();
                VariableSimple nitrogeno = (VariableSimple)croma.variable("Nitrógeno");
                object leido = nitrogeno.Dato;
                int escrituras = 0;
                // Counts every call made through the hook registered under number 4, starting
                // before the send, so any write attempt during it is seen.
                w.Modelo.agregarAntesDeEjecFuncion(4, (f, c) => escrituras++);
                string error = null;
                // The message box is recognised by its runtime type name; its Text, the caption,
                // is recorded and the box is closed so the test can continue.
                alAbrirse(f => f.GetType().Name == "MessageBoxForm", f => { error = f.Text; f.Close(); });

                // 150 must make puedeEscribirCromatografia refuse, and the send must then raise
                // the Error box without any write.
                nitrogeno.Dato = 150f;
                string motivo;
                Assert.False(((UCV_117)w.Modelo).puedeEscribirCromatografia(out motivo));
                menuContextual(w, croma, UIGrupo.MenuEnviarTexto);
                Assert.True(esperar(() => error != null), "no avisó el error");
                // Downloading replaces the local 150 with the device value, which must still equal
                // the value read at the start.
                menuContextual(w, croma, UIGrupo.MenuDescargaTexto);

                Assert.Equal("Error", error);
                Assert.Equal(0, escrituras);
                Assert.Equal(leido, nitrogeno.Dato);
            });
        }

        [Fact]
        public void Ver103IniciaSesionYLeeSuConfiguracion()
        {
            conVentana("UCV-117 1.03", p => new UIUCV_117(p, Equipo.Clave, false), w =>
            {
                UCV_117 c = (UCV_117)w.Modelo;
                Assert.IsType<UCV_117>(c);
                Assert.Equal(1.03f, c.firmware());
                Assert.Equal(1.01325, Convert.ToDouble(c.PresionAtmosferica.Dato), 4);
                Assert.Equal(15.0, Convert.ToDouble(c.TemperaturaBase.Dato), 4);
                Assert.Equal(95.032, Convert.ToDouble(((VariableSimple)c.cromatografia().variable("Metano")).Dato), 3);
                Assert.Contains("Conectado", w.Text);
                // After the initial read, no group may be left marked as modified.
                Assert.DoesNotContain(c.Facilidades.SelectMany(f => f.Grupos), g => g.Modificado);
            });
        }

        [Fact]
        public void UCV217PresionBaseYContrasenaEditadasSeEnvianYSeLeenDeVuelta()
        {
            conVentana("UCV-217 1.00", p => new UIUCV_217(p, Equipo.Clave, false), w =>
            {
                VariableSimple pb = w.Modelo.variableSimple("Cálculo y Sistema", "Condiciones Base", "Presión Base");
                VariableSimple admin = w.Modelo.variableSimple("Cálculo y Sistema", "Contraseña", "Administrador");
                foreach (VariableSimple v in new[] { pb, admin })
                {
                    elegir(w, v.Grupo);
                    int fila = w.GridEditoresDeVariables.Rows.Cast<DataGridViewRow>().First(f => f.Tag == v).Index;
                    alAbrirse(f => f is UIEditor || f is UIEditorPassword, f =>
                    {
                        // Every TextBox on the editor, plain or password, gets the same text: 1.05
                        // for Presión Base and 87650000 for the password.
                        foreach (TextBox t in f.Controls.OfType<TextBox>()) t.Text = v == pb ? "1.05" : "87650000";
                        ((Button)f.Controls.Find("botonAceptar", false)[0]).PerformClick();
                    });
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(w.GridEditoresDeVariables, new object[] { new DataGridViewCellEventArgs(1, fila) });
                    // Each group is sent right after its edit, before the next variable is edited.
                    menuContextual(w, v.Grupo, UIGrupo.MenuEnviarTexto);
                }
                // Clearing both local values means the asserted values can only come from the
                // device.
                pb.Dato = 1.2f;
                admin.Dato = "";
                menuContextual(w, pb.Grupo, UIGrupo.MenuDescargaTexto);

                Assert.Equal(1.05f, (float)pb.Dato);
                // Trailing NUL characters in the read password are trimmed before comparing.
                Assert.Equal("87650000", admin.Dato.ToString().TrimEnd('\0'));
            });
        }
    }
}
