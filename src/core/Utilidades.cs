/*
 * Static helpers shared across the program: byte, text and hex conversions, the LRC and CRC
 * checksums described as Modbus ones, parsing and validating text into typed values, packing
 * six-digit numeric date and time values to and from DateTime, and range-error message boxes for
 * VariableSimple values. The class has no fields, so no state is shared between calls. A few
 * methods work as pairs: crc delegates to Crc16, the date and time validators call the converters
 * and rely on their exceptions, and both MostrarErrorRango overloads format numbers through
 * formatearTexto. Most conversions follow the current culture, but convertirAObjecto parses floats
 * with the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Correctoras.src.core
{
    /// <summary>
    /// Contiene metodos de utilidades.
    /// </summary>
    public class Utilidades
    {
        /// <summary>
        /// Takes the folder of the running assembly's CodeBase, removes a "file:\" prefix left from
        /// its URI form and appends a backslash, so callers can concatenate a file name directly.
        /// </summary>
        public static String GetCurrentPath()
        {
            String ruta_programa = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            return ruta_programa.Replace(@"file:\", "") + @"\";
        }

        /// <summary>
        /// Devuelve la descripcion del texto a mostrar cuando el valor es devuelto.
        /// </summary>
        /// <param name="value">valor a mostrar</param>
        /// <returns>descripcion del valor.</returns>
        public static String GetEnumDescription(Enum value)
        {
            // Uses the first DescriptionAttribute on the enum field whose name matches the value,
            // falling back to the value's name; a value with no matching field, such as an
            // undefined number or combined flags, makes GetField return null, the call throws, and
            // the catch returns an empty string, as it does for a null value.
            try
            {
                System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

                if ((attributes != null) && (attributes.Any()))
                {
                    return attributes.First().Description;
                }

                return value.ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Convierte una cadena en un arreglo de bytes.
        /// </summary>
        /// <param name="s">La cadena de entrada.</param>
        /// <returns>Arreglo de bytes generado.</returns>
        public static byte[] StringToBytes(string s)
        {
            // Each character is narrowed to one byte by its code, so a character above 255 makes
            // Convert.ToByte throw OverflowException, and a null string throws at s.Length.
            List<byte> arrayBytes = new List<byte>();
            int length = s.Length;
            for (int i = 0; i < length; i++)
            {
                arrayBytes.Add(Convert.ToByte(s[i]));
            }
            return arrayBytes.ToArray();
        }

        /// <summary>
        /// Convierte un arreglo de bytes en un string
        /// </summary>
        /// <param name="buffer">Arreglo de bytes</param>
        /// <returns>String convertido a partir de un arreglo de bytes</returns>
        public static string BytesToString(byte[] buffer)
        {
            // Reverses StringToBytes: each byte becomes the character with the same code, so
            // {0x41, 0x42} gives "AB"; null gives an empty string instead of throwing.
            if (buffer != null)
            {
                StringBuilder sb = new StringBuilder(buffer.Length * 2);
                for (int i = 0; i < buffer.Length; i++)
                {
                    sb.Append((char)buffer[i]);
                }
                return sb.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Overload that formats the whole buffer and turns a null buffer into an empty string.
        /// </summary>
        public static string ByteArrayToHex(byte[] buffer)
        {
            if (buffer != null)
            {
                return ByteArrayToHex(buffer, buffer.Length);
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Convierte un arreglo de bytes a una cadena de representacion hexagesimal.
        /// </summary>
        /// <param name="buffer">Arreglo de bytes.</param>
        /// <returns>String hexadecimal convertido a partir de un arreglo de bytes.</returns>
        public static string ByteArrayToHex(byte[] buffer, int length)
        {
            // Writes the first length bytes as two lowercase hex digits each, followed by a space,
            // so {0x0A, 0x00, 0xFF} gives "0a 00 ff " with a trailing space; a length beyond the
            // buffer throws IndexOutOfRangeException, and a null buffer throws once length is
            // positive.
            StringBuilder sb = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++)
            {
                if (buffer[i] != 0)
                {
                    sb.AppendFormat("{0:x2} ", buffer[i]);
                }
                else
                {
                    sb.Append("00 ");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Greedily splits valor over the portion sizes in array order, adding index i once for
        /// each whole porciones[i] that fits and carrying the remainder on. Example: 7 with {5, 2,
        /// 1} gives 7/5 = 1 so [0], remainder 2; 2/2 = 1 so [0, 1], remainder 0; nothing for 1. A
        /// remainder left after the last portion is dropped, zero or negative valor returns an
        /// empty array, and a zero portion throws DivideByZeroException.
        /// </summary>
        public static int[] dividirEntre(int valor, byte[] porciones)
        {
            List<int> indices = new List<int>();
            if (valor > 0)
            {
                for (int i = 0; i < porciones.Length; i++)
                {
                    int repeticiones = valor / porciones[i];
                    for (int x = 0; x < repeticiones; x++)
                    {
                        indices.Add(i);
                    }
                    valor %= porciones[i];
                }
            }
            return indices.ToArray();
        }
        /// <summary>
        /// Rounds by formatting with a "0.0…" pattern that has max(decimals, 1) digits after the
        /// point and parsing the text back; both steps use the current culture, so the decimal
        /// separator round-trips. Example: 3.14159 with 3 builds "0.000", prints "3.142" and
        /// returns 3.142f; decimals of 0 or less still keep one decimal.
        /// </summary>
        public static float round(float value, int decimals)
        {
            string formato = "0.0";
            for (int i = 1; i < decimals; i++)
            {
                formato += "0";
            }
            return Convert.ToSingle(value.ToString(formato));
        }

        /// <summary>
        /// Ejecuta un comando en shell
        /// </summary>
        /// <param name="cmd">Comando a ejecutar</param>
        public static void execCommand(string cmd, string args)
        {
            // With UseShellExecute false the program is started directly rather than through the
            // shell, so cmd must name an executable and args holds its command line; Close only
            // releases the Process object and neither waits for nor stops the started program.
            ProcessStartInfo psi = new ProcessStartInfo(cmd);
            psi.Arguments = args;
            psi.UseShellExecute = false;
            System.Diagnostics.Process.Start(psi).Close();
        }

        /// <summary>
        /// Convierte un dato a un arreglo de bits.
        /// Los datos son interpretados en little-endian.
        /// </summary>
        /// <param name="dato">Dato a convertir. Admite string, uint, ushort, int16, byte y float. etc.</param>
        /// <returns>Representacion en arreglo de bytes.</returns>
        public static byte[] GetBytes(object dato)
        {
            List<byte> lista = new List<byte>();
            byte[] d = null;

            // The runtime type is matched exactly by full name, so only the seven listed types are
            // accepted; anything else, such as long or double, throws InvalidOperationException,
            // and a null dato throws at GetType. Strings become one ASCII byte per character, with
            // non-ASCII characters turned into '?', and numbers come from BitConverter in the
            // machine's byte order.
            if (dato.GetType().FullName.CompareTo("System.String") == 0)
            {
                //Convertir una cadena a ascii.
                d = Encoding.ASCII.GetBytes(dato.ToString());
            }
            else if (dato.GetType().FullName.CompareTo("System.UInt32") == 0)
            {
                // The unsigned value is reinterpreted as Int32 with the same bit pattern, so it
                // still yields four bytes: 0xFFFFFFFF gives FF FF FF FF.
                UInt32 entero = (UInt32)dato;
                d = BitConverter.GetBytes((Int32)entero);
            }
            else if (dato.GetType().FullName.CompareTo("System.UInt16") == 0)
            {
                ushort entero = (ushort)dato;
                d = BitConverter.GetBytes((Int16)entero);
            }
            else if (dato.GetType().FullName.CompareTo("System.Int32") == 0)
            {
                Int32 entero = (Int32)dato;
                d = BitConverter.GetBytes(entero);
            }
            else if (dato.GetType().FullName.CompareTo("System.Int16") == 0)
            {
                Int16 entero = (Int16)dato;
                d = BitConverter.GetBytes(entero);
            }
            else if (dato.GetType().FullName.CompareTo("System.Single") == 0)
            {
                d = BitConverter.GetBytes((float)dato);
            }
            else if (dato.GetType().FullName.CompareTo("System.Byte") == 0)
            {
                // A byte is widened to Int16 and so produces two bytes rather than one: 0x7F gives
                // 7F 00 on a little-endian machine.
                d = BitConverter.GetBytes((Int16)(byte)dato);
            }
            else
            {
                throw new InvalidOperationException();
            }

            //Recopilacion en una unica lista.
            foreach (byte b in d)
            {
                lista.Add(b);
            }

            return lista.ToArray();
        }

        /// <summary>
        /// Devuelve los puertos disponibles en el sistema.
        /// </summary>
        /// <returns>Todos los puertos disponibles.</returns>
        public static String[] puertosSeries()
        {
            String[] result;
            try
            {
                List<String> puertos = new List<String>();
                string[] names;
                // Returns the data of every value under this registry key, which holds the port
                // names, not the value names themselves.
                string clavePuertos = @"HARDWARE\DEVICEMAP\SERIALCOMM";
                Microsoft.Win32.RegistryKey Rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(clavePuertos);
                names = Rkey.GetValueNames();
                foreach (string puerto in names)
                {
                    puertos.Add(Rkey.GetValue(puerto).ToString());
                }
                result = puertos.ToArray();

            }
            catch
            {
                // Any failure while reading the registry, including a missing key that leaves Rkey
                // null, falls back to the port list that SerialPort reports.
                result = System.IO.Ports.SerialPort.GetPortNames();
            }
            return (result);
        }

        /// <summary>
        /// Calcula el lrc de un conjunto de datos (modbus ascii).
        /// </summary>
        /// <param name="data">Datos para calculo de lrc.</param>
        /// <returns>lrc calculado.</returns>
        public static byte lrc(byte[] data)
        {
            // Sums all bytes modulo 256 and returns the two's complement of the sum, so the sum of
            // the data plus the LRC is zero modulo 256. Example: {0x01, 0x03, 0x00} sums to 0x04,
            // 0x04 ^ 0xFF = 0xFB, plus 1 gives 0xFC. Null returns 0, and an empty array also gives
            // 0 because 0x100 truncates to a byte.
            byte acumulado = 0;
            if (data != null)
            {
                foreach (byte b in data)
                {
                    acumulado += b;
                }
                acumulado = (byte)((acumulado ^ 0xFF) + 1); // complemento a 2 de los n bits
            }
            return acumulado;
        }

        /// <summary>
        /// Calcula el crc de un array de datos para modbus RTU
        /// </summary>
        /// <param name="data">Array de datos para calcular el crc</param>
        /// <returns>Array de bytes donde los dos bytes son los que contituyen el crc del mensaje</returns>
        public static byte[] crc(byte[] data)
        {
            byte[] crc = new byte[2];

            // Parameters handed to Crc16: zero initial register, polynomial 0x8005 and no final
            // XOR, with bits processed most significant first.
            int crcInit = 0x0000;
            UInt16 polyCrc = 0x8005; // CRC-16 (Y = X^16 + X^15 +X^2 + 1) (x16+x15+x2+1)
            UInt16 XorOut = 0x0000; // X^0

            UInt16 crcFull = Crc16((UInt16)crcInit, polyCrc, XorOut, data);

            // Splits the 16-bit result high byte first by way of a four-digit hex string: 0x0A3F
            // prints as "A3F", is padded to "0A3F" and becomes {0x0A, 0x3F}.
            string uInt16_str = crcFull.ToString("X2").PadLeft(4, '0');
            crc[0] = byte.Parse(uInt16_str.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            crc[1] = byte.Parse(uInt16_str.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            return crc;
        }

        /// <summary>
        /// Bitwise, non-reflected CRC: each data byte is moved into the top 8 bits of d, and for
        /// each of its 8 bits the top bit of d XOR crc decides whether the left-shifted register is
        /// XORed with poly; the ushort casts drop the bit shifted out of the top. An empty array
        /// returns crc ^ XorOut unchanged, and null data throws.
        /// </summary>
        public static UInt16 Crc16(UInt16 crc, UInt16 poly, UInt16 XorOut, byte[] data)
        {
            ushort d;
            foreach (byte b in data)
            {
                d = (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    if (((d ^ crc) >> 15) != 0)
                        crc = (ushort)((crc << 1) ^ poly);
                    else
                        crc <<= 1;
                    d <<= 1;
                }
            }
            return (UInt16)(crc ^ XorOut);
        }
        ///<summary>
        /// Convierte una cadena en representacion hexagesimal en su valor de arreglo de bytes.
        ///</summary>
        ///<param name="input">Cadena hexadecimal.</param>
        ///<returns>Array de bytes convertido a partir de la cadena hexadecimal.</returns>
        public static byte[] HexToBytes(string input)
        {
            // Reads two hex digits per byte with no separators, so "0A3F" gives {0x0A, 0x3F}; an
            // odd last character is ignored, a non-hex pair makes Convert.ToByte throw
            // FormatException, and null input throws.
            byte[] bytes = new byte[input.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(input.Substring(2 * i, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// Turns text into a boxed value of type t with Convert, using the current culture for
        /// every type except float; an unsupported type throws InvalidOperationException, and text
        /// that does not parse throws from Convert.
        /// </summary>
        public static object convertirAObjecto(string data, Type t)
        {
            object dato = null;
            if (t == typeof(string))
            {
                dato = data;
            }
            else if (t == typeof(uint))
            {
                dato = Convert.ToUInt32(data);
            }
            else if (t == typeof(ushort))
            {
                dato = Convert.ToUInt16(data);
            }
            else if (t == typeof(int))
            {
                dato = Convert.ToInt32(data);
            }
            else if (t == typeof(short))
            {
                dato = Convert.ToInt16(data);
            }
            else if (t == typeof(float))
            {
                // Commas are turned into dots and parsed with the invariant culture, so "3,5" and
                // "3.5" both give 3.5 whatever the machine's decimal separator.
                dato = Convert.ToSingle(data.Replace(",", "."), CultureInfo.InvariantCulture);

            }
            else if (t == typeof(byte))
            {
                dato = Convert.ToByte(data);
            }
            else if (t == typeof(DateTime))
            {
                dato = Convert.ToDateTime(data);

            }
            else
            {
                throw new InvalidOperationException();
            }
            return dato;
        }
        /// <summary>
        /// Gives the width in characters for a variable's value: an explicit LongitudDato wins,
        /// otherwise a fixed width per runtime type of Dato, with a string measured by its current
        /// text. A null variable or Dato returns 0 even when LongitudDato is set, and a type not
        /// listed throws InvalidOperationException.
        /// </summary>
        public static int maximaLongitud(VariableSimple v)
        {
            int longitud = 0;
            if (v != null && v.Dato != null)
            {
                Type t = v.Dato.GetType();

                if (v.LongitudDato.HasValue)
                {
                    return v.LongitudDato.Value;
                }
                if (t == typeof(string))
                {
                    longitud = v.Dato.ToString().Length;
                }
                else if (t == typeof(uint) || t == typeof(ushort))
                {
                    longitud = 9;
                }
                else if (t == typeof(int) || t == typeof(short))
                {
                    longitud = 10;
                }
                else if (t == typeof(float))
                {
                    // A float gets 8 characters plus its precision when one is set: Presicion 2
                    // gives 10.
                    longitud = 8;
                    if (v.Presicion != null)
                    {
                        longitud += (int)v.Presicion;
                    }
                }
                else if (t == typeof(byte))
                {
                    longitud = 3;
                }
                else if (t == typeof(DateTime))
                {
                    longitud = 10;
                }
                else if (t == typeof(long))
                {
                    longitud = 20;
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
            return longitud;
        }
        /// <summary>
        /// Builds and shows a modal error box: the minimum and maximum are first converted from the
        /// base unit to the unit currently in use, and the range sentence is added only when they
        /// differ as floats, so equal bounds give no range line. Invalid values are joined with
        /// commas, the last comma is trimmed and a period added.
        /// </summary>
        public static void MostrarErrorRango(VariableSimple variable)
        {
            Unidades.Unidad baseUnidades = variable.UnidadBase;
            Unidades.Unidad actualUnidades = variable.UnidadActual;
            object valorMin = Unidades.FabricaUnidades.Convertir(baseUnidades, actualUnidades, variable.DatoMinimo);
            object valorMax = Unidades.FabricaUnidades.Convertir(baseUnidades, actualUnidades, variable.DatoMaximo);
            string mensaje = "El valor ingresado no es válido.";
            if (Convert.ToSingle(valorMin) != Convert.ToSingle(valorMax))
            {
                mensaje += "\n- El mismo debe encontrarse entre " + formatearTexto(valorMin.ToString(), (int)variable.Presicion) + " y " + formatearTexto(valorMax.ToString(), (int)variable.Presicion) + ".";
            }
            if (variable.DatosInvalidos != null && variable.DatosInvalidos.Length > 0)
            {
                mensaje += "\n- Debe ser diferente de los siguientes valores: ";
                foreach (object o in variable.DatosInvalidos)
                {
                    mensaje += formatearTexto(o.ToString(), (int)variable.Presicion) + ",";
                }
                mensaje = mensaje.TrimEnd(',') + ".";
            }
            MessageBox.Show(mensaje, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Same message as the single-argument overload, except that the first sentence names the
        /// variable given in nombre.
        /// </summary>
        public static void MostrarErrorRango(VariableSimple variable, String nombre)
        {
            Unidades.Unidad baseUnidades = variable.UnidadBase;
            Unidades.Unidad actualUnidades = variable.UnidadActual;
            object valorMin = Unidades.FabricaUnidades.Convertir(baseUnidades, actualUnidades, variable.DatoMinimo);
            object valorMax = Unidades.FabricaUnidades.Convertir(baseUnidades, actualUnidades, variable.DatoMaximo);
            string mensaje = string.Format("El valor ingresado en la variable {0}, no es válido.", nombre);
            if (Convert.ToSingle(valorMin) != Convert.ToSingle(valorMax))
            {
                mensaje += "\n- El mismo debe encontrarse entre " + formatearTexto(valorMin.ToString(), (int)variable.Presicion) + " y " + formatearTexto(valorMax.ToString(), (int)variable.Presicion) + ".";
            }
            if (variable.DatosInvalidos != null && variable.DatosInvalidos.Length > 0)
            {
                mensaje += "\n- Debe ser diferente de los siguientes valores: ";
                foreach (object o in variable.DatosInvalidos)
                {
                    mensaje += formatearTexto(o.ToString(), (int)variable.Presicion) + ",";
                }
                mensaje = mensaje.TrimEnd(',') + ".";
            }
            MessageBox.Show(mensaje, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Builds a format with exactly presicion decimals, "{0:0.00}" for 2, parses numero in the
        /// current culture to match the ToString calls that produced it, rounds and formats:
        /// "3.14159" with 2 gives "3.14".
        /// </summary>
        private static string formatearTexto(string numero, int presicion)
        {
            string formato = "{0:0." + "".PadLeft(presicion, '0') + "}";
            float valor = (float)Math.Round(Convert.ToSingle(numero), presicion);
            return string.Format(formato, valor);
        }

        public static bool esValidaFecha(float fecha)
        {
            bool ok = true;
            // The value 10100 is rejected before conversion, because it would otherwise pass the
            // conversion below.
            if (fecha == 10100)
            {
                ok = false;
            }
            else
            {
                // Any other value is valid exactly when the conversion does not throw, as it does
                // for a month above 12 or a day past the end of the month.
                try
                {
                    convertirFecha2DateTime(fecha);
                }
                catch
                {
                    ok = false;
                }
            }
            return ok;
        }

        /// <summary>
        /// Convierte la variable representativa de la fecha según el equipo a DateTimme
        /// </summary>
        /// <param name="fecha">variable representativa de la fecha</param>
        /// <returns>Retorna el valor representado como DateTime</returns>
        public static DateTime convertirFecha2DateTime(float fecha)
        {
            // The float is printed as at least six digits and read as MMDDYY: digits 0–1 are the
            // month, 2–3 the day and 4–5 the year after 2000, while the time of day comes from
            // DateTime.Now. Shorter values are zero-padded on the left, any fraction is rounded
            // away by the format, and an invalid month or day throws ArgumentOutOfRangeException.
            DateTime dt = DateTime.Now;
            string strFecha = fecha.ToString("000000");
            dt = new DateTime(Convert.ToInt32(strFecha.Substring(4, 2)) + 2000, Convert.ToInt32(strFecha.Substring(0, 2)), Convert.ToInt32(strFecha.Substring(2, 2)), dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
            return dt;
        }
        /// <summary>
        /// Inverse packing: month * 10000 + day * 100 + two-digit year puts the fields where
        /// convertirFecha2DateTime reads them; the largest result, 123199, is exactly representable
        /// as a float.
        /// </summary>
        public static float convertirDateTime2Fecha(DateTime fecha)
        {
            int year = fecha.Year - 2000;
            int month = fecha.Month;
            int day = fecha.Day;
            return year + (10000 * month + day * 100);
        }

        /// <summary>
        /// Valid exactly when convertirHora2DateTime succeeds, so an hour above 23 or minutes or
        /// seconds above 59 give false.
        /// </summary>
        public static bool esValidaTiempo(float tiempo)
        {
            bool ok = true;
            try
            {
                convertirHora2DateTime(tiempo);
            }
            catch
            {
                ok = false;
            }
            return ok;
        }
        /// <summary>
        /// Convierte la variable representativa de la hora según el equipo a DateTimme
        /// </summary>
        /// <param name="tiempo">variable representativa de la hora</param>
        /// <returns>Retorna el valor representado como DateTime</returns>
        public static DateTime convertirHora2DateTime(float tiempo)
        {
            // Reads the float as HHMMSS and puts it on today's date: 93005 prints as "093005" and
            // gives 09:30:05.
            DateTime dt = DateTime.Now;
            string strTiempo = tiempo.ToString("000000");
            dt = new DateTime(dt.Year, dt.Month, dt.Day, Convert.ToInt32(strTiempo.Substring(0, 2)), Convert.ToInt32(strTiempo.Substring(2, 2)), Convert.ToInt32(strTiempo.Substring(4, 2)));
            return dt;
        }
        /// <summary>
        /// Packs a time the same way: 14:05:09 gives 140509.
        /// </summary>
        public static float convertirDateTime2Hora(DateTime tiempo)
        {
            int hour = tiempo.Hour;
            int minute = tiempo.Minute;
            int second = tiempo.Second;
            return hour * 10000 + minute * 100 + second;
        }

        /// <summary>
        /// Takes the date from fecha and the clock time from hora, dropping milliseconds; invalid
        /// input in either half throws as its converter does.
        /// </summary>
        public static DateTime convertirFechaHora2DateTime(float fecha, float hora)
        {
            DateTime d = convertirFecha2DateTime(fecha);
            DateTime h = convertirHora2DateTime(hora);
            return new DateTime(d.Year, d.Month, d.Day, h.Hour, h.Minute, h.Second);
        }

        /// <summary>
        /// Forwards to valorValido.
        /// </summary>
        public static bool esValido(object data, Type t)
        {
            return valorValido(data, t);
        }

        /// <summary>
        /// Checks whether the text of o parses as tipo using TryParse in the current culture;
        /// strings always pass, DateTime and any type not listed return false, and a null o throws
        /// for every non-string type.
        /// </summary>
        public static bool valorValido(object o, Type tipo)
        {
            if (tipo == typeof(string))
            {
                return true;
            }
            else if (tipo == typeof(int))
            {
                int dato;
                return Int32.TryParse(o.ToString(), out dato);
            }
            else if (tipo == typeof(uint))
            {
                uint dato;
                return UInt32.TryParse(o.ToString(), out dato);
            }
            else if (tipo == typeof(short))
            {
                short dato;
                return Int16.TryParse(o.ToString(), out dato);
            }
            else if (tipo == typeof(ushort))
            {
                ushort dato;
                return UInt16.TryParse(o.ToString(), out dato);
            }
            else if (tipo == typeof(float))
            {
                float dato;
                return float.TryParse(o.ToString(), out dato);
            }
            else if (tipo == typeof(byte))
            {
                byte dato;
                return byte.TryParse(o.ToString(), out dato);
            }
            return false;
        }

        /// <summary>
        /// Forces str to exactly length characters: longer text keeps length - 3 characters and is
        /// filled up with dots, so "abcdefgh" with 6 gives "abc..."; shorter text is padded with
        /// spaces, so "ab" with 4 gives "ab  ". Null returns null, and truncating needs length of
        /// at least 3 or Substring throws.
        /// </summary>
        public static string fixedLength(string str, int length)
        {
            string strTemp = null;
            if (str != null)
            {
                strTemp = str;
                if (strTemp.Length > length)
                {
                    // cortar la cadena
                    strTemp = strTemp.Substring(0, length - 3);
                    // agregar elipsis
                    while (strTemp.Length != length)
                    {
                        strTemp += ".";
                    }
                }
                else if (str.Length <= length)
                {
                    // rellenar con espacios
                    while (strTemp.Length != length)
                    {
                        strTemp += " ";
                    }
                }
            }
            return strTemp;
        }

        /// <summary>
        /// Scans the element's attributes for a case-sensitive name match using String.CompareTo; a
        /// null element or name returns false.
        /// </summary>
        public static bool contieneAtributo(System.Xml.XmlElement e, string a)
        {
            bool contiene = false;
            if (e != null && a != null)
            {
                foreach (var kvp in e.Attributes)
                {
                    System.Xml.XmlAttribute attr = kvp as System.Xml.XmlAttribute;
                    if (attr.Name.CompareTo(a) == 0)
                    {
                        contiene = true;
                        break;
                    }
                }
            }
            return contiene;
        }

        /// <summary>
        /// Deep-copies by serializing source with BinaryFormatter into a memory stream and reading
        /// it back. T must be marked serializable, which is checked before the null test, and every
        /// object reachable from source must be serializable too or Serialize throws; a null source
        /// returns default(T).
        /// </summary>
        public static T Clone<T>(T source)
        {
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }
            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }
            System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            Stream stream = new System.IO.MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// Enum.Parse accepts any numeric string and yields a value even when no member has it, so
        /// IsDefined does the real check: for an enum with members 1 and 2, valor 3 parses to 3 and
        /// returns false. A type that is not an enum returns false.
        /// </summary>
        public static bool perteneceAEnumeracion(byte valor, Type enumeracion)
        {
            bool ok = false;
            if (enumeracion.IsEnum)
            {
                object o = Enum.Parse(enumeracion, valor.ToString());
                ok = Enum.IsDefined(enumeracion, o);
            }
            return ok;
        }

        /// <summary>
        /// Formats the executing assembly's version as Major.Minor.Build, leaving out Revision.
        /// </summary>
        public static String GetVersion()
        {
            Version versionActual = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return String.Format("{0}.{1}.{2}", versionActual.Major, versionActual.Minor, versionActual.Build);
        }

    }
}
