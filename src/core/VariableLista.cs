/*
 * Holds a table-shaped variable: rows are object arrays with one cell per named column, added by
 * AgregarEntrada and searched by column value. sincronizar copies the rows into a snapshot with
 * Utilidades.Clone, deshacer rebuilds the rows from that snapshot, and modificada compares the
 * two. When base units have been assigned, ItemsAnterior returns the snapshot converted cell by
 * cell from each column's base unit to its current unit. Paging state is a current page index that
 * starts at NingunaPagina, plus a page count fixed at construction.
 */
using Correctoras.src.core.Unidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Correctoras.src.core
{
    public class VariableLista : Variable
    {
        /// <summary>
        /// Live rows, each expected to have exactly one cell per entry in columnas.
        /// </summary>
        private List<Object[]> items;
        /// <summary>
        /// Snapshot written only by sincronizar and read by deshacer, modificada and ItemsAnterior.
        /// </summary>
        private List<Object[]> itemsAnterior;
        private List<string> columnas;
        /// <summary>
        /// Null until AsignarUnidadBase runs, and ItemsAnterior uses that null to decide whether to
        /// convert units.
        /// </summary>
        private List<Unidad> unidadesBase;
        private List<Unidad> unidadesActual;
        private int paginaActual;
        private int elementosPorPagina;
        private int cantidadPaginas;
        /// <summary>
        /// Sentinel page index meaning no page is selected; the constructor starts every list on
        /// it.
        /// </summary>
        public static int NingunaPagina = -1;

        /// <summary>
        /// The short arguments widen to int without loss, and the column names are copied into a
        /// new list, so later changes to the caller's array do not reach this object.
        /// </summary>
        public VariableLista(string nombre, short eventos, short paginas, Grupo padre, params string[] columnas)
            : base(nombre, true, padre, "", null, enums.TipoValidExpresion.Ninguna)
        {
            this.items = new List<object[]>();
            this.itemsAnterior = new List<object[]>();
            this.paginaActual = NingunaPagina;
            this.elementosPorPagina = (int)eventos;
            this.cantidadPaginas = (int)paginas;
            this.columnas = new List<string>();
            foreach (string s in columnas)
            {
                this.columnas.Add(s);
            }
        }

        /// <summary>
        /// Each call appends the given units to both the base and current lists rather than
        /// replacing them, so after one call both hold the same unit per column.
        /// </summary>
        public void AsignarUnidadBase(Unidad[] unidades)
        {
            // Requires one unit per column; with 3 columns, a 2-element array throws before either
            // list is created or changed.
            if (unidades.Length != columnas.Count) throw new ArgumentException();

            if (this.unidadesBase == null) this.unidadesBase = new List<Unidad>();
            if (this.unidadesActual == null) this.unidadesActual = new List<Unidad>();

            foreach (Unidad u in unidades) {
                this.unidadesBase.Add(u);
                this.unidadesActual.Add(u);
            }
        }

        /// <summary>
        /// Replaces only the current units, leaving the base units alone, so later reads of
        /// ItemsAnterior convert from base to these new units.
        /// </summary>
        public virtual void ReasignarUnidadActual(Unidad[] unidades)
        {
            if (unidades.Length != columnas.Count) throw new ArgumentException();

            this.unidadesActual = new List<Unidad>();

            foreach (Unidad u in unidades)
            {
                this.unidadesActual.Add(u);
            }
        }

        /// <summary>
        /// Rejects null and any row whose length differs from the column count; the row array is
        /// stored by reference, not copied.
        /// </summary>
        public void AgregarEntrada(Object[] item)
        {
            if (item == null)throw new ArgumentNullException();
            if (item.Length != columnas.Count) throw new ArgumentException();
            this.items.Add(item);
        }

        public void BorrarTodasEntradas()
        {
            this.items.Clear();
        }

        /// <summary>
        /// Returns every row whose cell in the given column equals the key, in insertion order; a
        /// null key or a column outside 0 to Columnas.Length - 1 returns an empty list rather than
        /// throwing.
        /// </summary>
        public List<Object[]> Buscar(int columna, Object clave)
        {
            List<Object[]> l = new List<object[]>();
            if (clave != null && columna >= 0 && columna < this.Columnas.Length)
            {
                foreach (Object[] o in Items)
                {
                    if (o[columna].Equals(clave))
                    {
                        l.Add(o);
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// Returns the first match from Buscar, or null when nothing matches.
        /// </summary>
        public Object[] BuscarPrimera(int columna, Object clave)
        {
            List<Object[]> l = Buscar(columna, clave);
            if (l.Count != 0) return l[0];
            return null;
        }

        /// <summary>
        /// Returns the last match from Buscar, or null when nothing matches.
        /// </summary>
        public Object[] BuscarUltimo(int columna, Object clave)
        {
            List<Object[]> l = Buscar(columna, clave);
            if (l.Count != 0) return l[l.Count - 1];
            return null;
        }

        public override byte[] ToByteArray()
        {
            // This variable type has no byte form, so every call throws.
            throw new InvalidOperationException();
        }

        public String[] Columnas
        {
            get
            {
                // Builds a new array on each read, so callers cannot change the stored column
                // names through it.
                return columnas.ToArray();
            }
        }

        public List<Object[]> Items
        {
            get
            {
                // Returns the live list itself, so changes made through it go straight to this
                // variable's rows.
                return items;
            }
        }

        /// <summary>
        /// With base units set, each snapshot cell [i][j] is passed through
        /// FabricaUnidades.Convertir from unidadesBase[j] to unidadesActual[j] into a new list;
        /// without them, the internal snapshot list itself is returned.
        /// </summary>
        public List<Object[]> ItemsAnterior
        {
            get
            {
                List<Object[]> l = new List<object[]>();
                if (this.unidadesBase != null)
                {
                    for(int i = 0; i < this.itemsAnterior.Count; i++)
                    {
                        List<Object> o = new List<object>();
                        for (int j = 0; j < this.columnas.Count; j++)
                        {
                            Unidad baseUnidades = this.unidadesBase[j];
                            Unidad actualUnidades = this.unidadesActual[j];
                            Object v = this.itemsAnterior[i][j];
                            o.Add(FabricaUnidades.Convertir(baseUnidades, actualUnidades, v));
                        }
                        l.Add(o.ToArray());
                    }
                }
                else
                {
                    return this.itemsAnterior;
                }
                return l;
            }
        }
        
        public int PaginaActual
        {
            get
            {
                return paginaActual;
            }
            set
            {
                this.paginaActual = value;
            }
        }

        public int PaginasTotales
        {
            get
            {
                return this.cantidadPaginas;
            }
        }

        public bool estoyEnNingunaPagina
        {
            get
            {
                return this.paginaActual == NingunaPagina;
            }
        }

        public bool estoyEnPrimeraPagina
        {
            get
            {
                return this.paginaActual == 0;
            }
        }

        public bool estoyEnUltimaPagina
        {
            get
            {
                // With 5 pages this is true only when paginaActual is 4; the setter above does no
                // range check.
                return this.paginaActual == (cantidadPaginas - 1);
            }
        }

        public bool estaVacia
        {
            get
            {
                return this.items.Count == 0;
            }
        }

        /// <summary>
        /// Only editable variables keep a snapshot; the old snapshot is cleared and every cell of
        /// every row is cloned, so later edits to the rows do not reach it.
        /// </summary>
        public override void sincronizar()
        {
            if (this.Editable)
            {
                this.itemsAnterior.Clear();
                foreach (Object[] o in this.items)
                {
                    List<Object> l = new List<object>();
                    foreach (Object o1 in o)
                    {
                        l.Add(Utilidades.Clone(o1));
                    }
                    this.itemsAnterior.Add(l.ToArray());
                }
            }
        }

        /// <summary>
        /// Replaces the live rows with clones of the snapshot cells, so the snapshot stays usable
        /// for another undo.
        /// </summary>
        public override void deshacer()
        {
            if (this.Editable)
            {
                this.items.Clear();
                foreach (Object[] o in this.itemsAnterior)
                {
                    List<Object> l = new List<object>();
                    foreach (Object o1 in o)
                    {
                        l.Add(Utilidades.Clone(o1));
                    }
                    this.items.Add(l.ToArray());
                }

            }
        }

        /// <summary>
        /// Returns false for non-editable variables. Otherwise it reports a change when the row
        /// counts differ, when a row's length differs, or when any cell fails Equals against the
        /// snapshot cell at the same position; 2 live rows against 3 snapshot rows returns true
        /// without looking at any cell.
        /// </summary>
        public override bool modificada()
        {
            bool ok = false;
            if (this.Editable)
            {
                bool iguales = true;
                iguales &= (items.Count == itemsAnterior.Count);
                if (iguales)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        Object[] o = items[i];
                        iguales &= (o.Length == itemsAnterior[i].Length);
                        if (iguales)
                        {
                            for (int j = 0; j < o.Length; j++)
                            {
                                // Compares with the live cell's Equals, so cloned cells count as
                                // equal only if their type compares by value.
                                iguales &= (o[j].Equals(itemsAnterior[i][j]));
                                if (!iguales)
                                {
                                    break;
                                }
                            }
                        }
                        if (!iguales)
                        {
                            break;
                        }
                    }
                }
                ok = !iguales;
            }
            return ok;
        }

        public override void cambiarUnidades(string formaUnidadTemp, string formaUnidadPres, string formaUnidadVol)
        {
        }
    }
}
