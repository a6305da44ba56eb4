/*
 * Checks the LRC and CRC helpers on fixed frames.
 */
using System.Text;
using Correctoras.src.core;
using Xunit;

namespace Correctoras.Tests
{
    public class UtilidadesTests
    {
        [Fact]
        public void LrcEsElComplementoDeLaSumaYAnulaLaTramaCompleta()
        {
            // 0x01 + 0x06 = 0x07, and its two's complement is 0xF9. Appending it makes the sum
            // 0x100, whose low byte is 0.
            Assert.Equal(0xF9, Utilidades.lrc(new byte[] { 0x01, 0x06 }));
            Assert.Equal(0x00, Utilidades.lrc(new byte[] { 0x01, 0x06, 0xF9 }));
        }

        [Fact]
        public void Crc16DeLaTramaDeControlYDeUnaRespuesta()
        {
            Assert.Equal(new byte[] { 0xFE, 0xE8 }, Utilidades.crc(Encoding.ASCII.GetBytes("123456789")));
            Assert.Equal(new byte[] { 0x86, 0x17 }, Utilidades.crc(new byte[] { 0x01, 0x06 }));
        }
    }
}
