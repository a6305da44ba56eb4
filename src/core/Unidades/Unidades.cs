using System;

namespace Correctoras.src.core.Unidades
{
    /// <summary>
    /// Magnitud física que mide una unidad. Solo se convierten entre sí unidades de la misma magnitud.
    /// </summary>
    internal enum TipoMagnitud { Ninguna, Temperatura, Presion, Volumen, Tiempo, Cociente }

    #region Unidad

    /// <summary>
    /// Clase base de todas las unidades. Un valor expresado en esta unidad vale
    /// valor * factor + desplazamiento en la unidad base de su magnitud (ºC, bar, m³, h).
    /// </summary>
    [Serializable]
    public abstract class Unidad
    {
        #region Atributos

        private readonly string forma;                  //Etiqueta corta de la unidad
        internal readonly TipoMagnitud magnitud;        //Magnitud que mide
        internal readonly double factor;                //Unidades base que vale una de esta
        internal readonly double desplazamiento;        //Corrimiento del cero (solo temperatura)

        #endregion

        #region Constructores

        internal Unidad(string forma, TipoMagnitud magnitud, double factor = 1, double desplazamiento = 0)
        {
            this.forma = forma;
            this.magnitud = magnitud;
            this.factor = factor;
            this.desplazamiento = desplazamiento;
        }

        #endregion

        #region Propiedades

        public string FormaCorta
        {
            get { return forma; }
        }

        #endregion

        #region Metodos

        //Responde si un valor en esta unidad puede pasarse a la otra (sin magnitud, solo a sí misma)
        internal virtual bool esCompatible(Unidad otra)
        {
            return otra.magnitud == magnitud && (magnitud != TipoMagnitud.Ninguna || Equals(otra));
        }

        public override string ToString()
        {
            return forma;
        }

        public override bool Equals(object obj)
        {
            Unidad otra = obj as Unidad;
            return otra != null && otra.GetType() == GetType() && otra.forma == forma;
        }

        public override int GetHashCode()
        {
            return forma.GetHashCode();
        }

        #endregion
    }

    #endregion

    #region Unidades sin magnitud

    //Valor adimensional, nunca se convierte
    [Serializable]
    public class NoUnidad : Unidad
    {
        public NoUnidad() : base("", TipoMagnitud.Ninguna) { }
    }

    //Unidad que solo lleva su etiqueta ("%", "bps", "ms", "mmH2O", "V"...), nunca se convierte
    [Serializable]
    public class UnidadEtiqueta : Unidad
    {
        public UnidadEtiqueta(string forma) : base(forma, TipoMagnitud.Ninguna) { }
    }

    #endregion

    #region Temperatura

    [Serializable]
    public class Celcius : Unidad
    {
        public Celcius() : base("ºC", TipoMagnitud.Temperatura) { }
    }

    //ºC = (ºF - 32) * 5/9
    [Serializable]
    public class Fahrenheit : Unidad
    {
        public Fahrenheit() : base("ºF", TipoMagnitud.Temperatura, 5.0 / 9.0, -32.0 * 5.0 / 9.0) { }
    }

    #endregion

    #region Presión

    [Serializable]
    public class Bar : Unidad
    {
        public Bar() : base("bar", TipoMagnitud.Presion) { }
    }

    [Serializable]
    public class Psi : Unidad
    {
        public Psi() : base("psi", TipoMagnitud.Presion, 0.0689475729) { }
    }

    [Serializable]
    public class KgC2 : Unidad
    {
        public KgC2() : base("kg/cm²", TipoMagnitud.Presion, 0.980665) { }
    }

    [Serializable]
    public class Kpa : Unidad
    {
        public Kpa() : base("kPa", TipoMagnitud.Presion, 0.01) { }
    }

    #endregion

    #region Volumen y tiempo

    [Serializable]
    public class Metro3 : Unidad
    {
        public Metro3() : base("m³", TipoMagnitud.Volumen) { }
    }

    [Serializable]
    public class Pie3 : Unidad
    {
        public Pie3() : base("pie³", TipoMagnitud.Volumen, 0.028316846592) { }
    }

    [Serializable]
    public class Horas : Unidad
    {
        public Horas() : base("h", TipoMagnitud.Tiempo) { }
    }

    #endregion

    #region UnidadCociente

    /// <summary>
    /// Unidad compuesta numerador/denominador: caudal (m³/h) o factor del medidor (p/m³).
    /// Convierte el numerador y de forma inversa el denominador.
    /// </summary>
    [Serializable]
    public class UnidadCociente : Unidad
    {
        private readonly Unidad numerador;
        private readonly Unidad denominador;

        public UnidadCociente(Unidad numerador, Unidad denominador)
            : base(numerador.FormaCorta + "/" + denominador.FormaCorta, TipoMagnitud.Cociente,
                   numerador.factor / denominador.factor)
        {
            this.numerador = numerador;
            this.denominador = denominador;
        }

        internal Unidad Numerador
        {
            get { return numerador; }
        }

        internal Unidad Denominador
        {
            get { return denominador; }
        }

        internal override bool esCompatible(Unidad otra)
        {
            UnidadCociente c = otra as UnidadCociente;
            return c != null && numerador.esCompatible(c.numerador) && denominador.esCompatible(c.denominador);
        }
    }

    #endregion
}
