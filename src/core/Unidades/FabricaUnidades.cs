using System;

using Correctoras.src.core.enums;

namespace Correctoras.src.core.Unidades
{
    /// <summary>
    /// Crea las unidades a partir de su etiqueta o del código del equipo y convierte valores entre ellas.
    /// </summary>
    public static class FabricaUnidades
    {
        #region Atributos

        //Unidades que se reconocen por su etiqueta; cualquier otra queda como etiqueta sin conversión
        private static readonly Unidad[] conocidas = new Unidad[]
        {
            new Celcius(), new Fahrenheit(), new Bar(), new Psi(), new KgC2(), new Kpa(),
            new Metro3(), new Pie3(), new Horas(),
            new UnidadCociente(new Metro3(), new Horas()), new UnidadCociente(new Pie3(), new Horas()),
            ObtenerUnidadFactor((byte)UnMedVol.M3), ObtenerUnidadFactor((byte)UnMedVol.Pie3)
        };

        #endregion

        #region Conversion

        //Pasa el valor de la unidad origen a la destino, devolviendo el mismo tipo que recibe.
        //Los valores no numéricos y las unidades sin magnitud, iguales o incompatibles no se tocan.
        public static object Convertir(Unidad origen, Unidad destino, object valor)
        {
            if (valor == null || valor is Enum || origen == null || destino == null ||
                origen.Equals(destino) || !origen.esCompatible(destino))
                return valor;

            TypeCode tipo = Convert.GetTypeCode(valor);
            if (tipo < TypeCode.SByte || tipo > TypeCode.Decimal)
                return valor;

            double enBase = Convert.ToDouble(valor) * origen.factor + origen.desplazamiento;
            return Convert.ChangeType((enBase - destino.desplazamiento) / destino.factor, tipo);
        }

        #endregion

        #region Creacion

        //Nunca devuelve null: una etiqueta desconocida da una unidad que solo la muestra
        public static Unidad obtenerUnidad(string forma)
        {
            if (String.IsNullOrEmpty(forma)) return new NoUnidad();
            foreach (Unidad u in conocidas)
            {
                if (u.FormaCorta == forma) return u;
            }
            return new UnidadEtiqueta(forma);
        }

        //Unidad actual de una variable según las unidades de temperatura, presión y volumen elegidas
        public static Unidad Crear(Unidad unidadBase, Unidad temperatura, Unidad presion, Unidad volumen)
        {
            UnidadCociente cociente = unidadBase as UnidadCociente;
            if (cociente != null)
            {
                return new UnidadCociente(Crear(cociente.Numerador, temperatura, presion, volumen),
                                          Crear(cociente.Denominador, temperatura, presion, volumen));
            }
            foreach (Unidad elegida in new Unidad[] { temperatura, presion, volumen })
            {
                if (elegida != null && unidadBase.esCompatible(elegida))
                    return elegida;
            }
            return unidadBase;
        }

        public static Unidad ObtenerUnidadTemperatura(byte codigo)
        {
            return (codigo == (byte)UnMedTemp.Fahrenheit) ? (Unidad)new Fahrenheit() : new Celcius();
        }

        public static Unidad ObtenerUnidadPresion(byte codigo)
        {
            switch ((UnMedPres)codigo)
            {
                case UnMedPres.Psi: return new Psi();
                case UnMedPres.KgC2: return new KgC2();
                case UnMedPres.Kpa: return new Kpa();
                default: return new Bar();
            }
        }

        public static Unidad ObtenerUnidadVolumen(byte codigo)
        {
            return (codigo == (byte)UnMedVol.Pie3) ? (Unidad)new Pie3() : new Metro3();
        }

        //Factor del medidor: pulsos por unidad de volumen (p/m³ o p/pie³)
        public static Unidad ObtenerUnidadFactor(byte codigoVolumen)
        {
            return new UnidadCociente(new UnidadEtiqueta("p"), ObtenerUnidadVolumen(codigoVolumen));
        }

        #endregion
    }
}
