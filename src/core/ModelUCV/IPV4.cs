/*
 * Defines a VariableSimple subclass whose constructor and every override forward straight to the
 * base class with the same arguments, returning the base result unchanged. Any validation,
 * conversion, undo, synchronization and byte output therefore comes entirely from VariableSimple.
 */
using System;
using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;
using System.Windows.Forms;
using Correctoras.src.core.enums;
using System.Xml.XPath;

namespace Correctoras.src.core.ModelUCV
{
    public class IPV4 : VariableSimple
    {
        /// <summary>
        /// The optional arguments default to an empty description, no data length and
        /// TipoValidExpresion.Ninguna, and all of them reach the base constructor in the same
        /// order.
        /// </summary>
        public IPV4(String nombre, Boolean editable,
                  Grupo padre, String unidad, Object dato, String descripcion = "", Int32? plogitudDato = null, TipoValidExpresion regExpresion = TipoValidExpresion.Ninguna)
            : base(nombre, editable, padre, unidad, dato, descripcion, plogitudDato, regExpresion)
        {}
        public override void cambiarUnidades(string formaUnidadTemp, string formaUnidadPres, string formaUnidadVol)
        {
            base.cambiarUnidades(formaUnidadTemp, formaUnidadPres, formaUnidadVol);
        }
        public override void deshacer()
        {
            base.deshacer();
        }
        public override object desinterpretar(string interpretado)
        {
            return base.desinterpretar(interpretado);
        }
        /// <summary>
        /// Acceptance of a value is decided only by the base check; this class adds no rule of its
        /// own.
        /// </summary>
        public override bool esValidoElValor(object valor)
        {
            return base.esValidoElValor(valor);
        }
        /// <summary>
        /// The string form is produced by the base class, with nothing applied on top here.
        /// </summary>
        public override string interpretar(object valor)
        {
            return base.interpretar(valor);
        }
        public override bool modificada()
        {
            return base.modificada();
        }
        public override void sincronizar()
        {
            base.sincronizar();
        }
        public override bool tengoElValor(object valor)
        {
            return base.tengoElValor(valor);
        }
        /// <summary>
        /// The byte array is whatever the base class builds.
        /// </summary>
        public override byte[] ToByteArray()
        {
            return base.ToByteArray();
        }
        public override string ToString()
        {
            return base.ToString();
        }
    
    }
}
