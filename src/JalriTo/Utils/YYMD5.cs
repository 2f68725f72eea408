/*
 * Computes MD5 digests of byte arrays and strings and formats them as hexadecimal. A hash pads the
 * input into 64-byte blocks of little-endian 32-bit words, runs the four-round compression over
 * each block against the static registers a, b, c and d, and writes the final registers out as 16
 * bytes. Because the registers are static, md5_init must reset them before each md5_trasform run;
 * md5array does this itself.
 */
using UnityEngine;

namespace JalriTo.Utils
{
    public class YYMD5
    {
        /// <summary>
        /// Left-rotation amounts for round one; each step of a round uses the next of its four
        /// amounts in turn.
        /// </summary>
        private const int s11 = 7;
        private const int s12 = 12;
        private const int s13 = 17;
        private const int s14 = 22;

        /// <summary>
        /// Rounds two, three and four follow the same cycling pattern with their own amounts.
        /// </summary>
        private const int s21 = 5;
        private const int s22 = 9;
        private const int s23 = 14;
        private const int s24 = 20;

        private const int s31 = 4;
        private const int s32 = 11;
        private const int s33 = 16;
        private const int s34 = 23;

        private const int s41 = 6;
        private const int s42 = 10;
        private const int s43 = 15;
        private const int s44 = 21;

        /// <summary>
        /// Running chaining registers shared by every call; md5_trasform updates them in place
        /// through ref arguments.
        /// </summary>
        private static uint a;
        private static uint b;
        private static uint c;
        private static uint d;

        /// <summary>
        /// Bitwise choose: each result bit comes from y where x has a 1 and from z where x has a 0.
        /// </summary>
        private static uint f(uint x, uint y, uint z)
        {
            return (x & y) | ((~x) & z);
        }

        /// <summary>
        /// Like f but selected by z: bits of x where z is 1, bits of y where z is 0.
        /// </summary>
        private static uint g(uint x, uint y, uint z)
        {
            return (x & z) | (y & (~z));
        }

        private static uint h(uint x, uint y, uint z)
        {
            return x ^ y ^ z;
        }

        private static uint i(uint x, uint y, uint z)
        {
            return y ^ (x | (~z));
        }

        /// <summary>
        /// One step of round one: adds f of the other three registers, the message word and the
        /// step constant to a, rotates left by s, then adds b. The ref parameter shadows the static
        /// field, so the caller chooses which register gets updated.
        /// </summary>
        private static void ff(ref uint a, uint b, uint c, uint d, uint mj, int s, uint ti)
        {
            a = a + f(b, c, d) + mj + ti;
            // Rotates left by s: with s = 7, 0x80000000 becomes 0x00000040. No shift constant is
            // 0, so the right shift of 32 - s stays below 32.
            a = (a << s) | (a >> (32 - s));
            a = a + b;
        }

        /// <summary>
        /// Same step as ff with g as the mixing function; hh and ii below differ only in using h
        /// and i.
        /// </summary>
        private static void gg(ref uint a, uint b, uint c, uint d, uint mj, int s, uint ti)
        {
            a = a + g(b, c, d) + mj + ti;
            a = (a << s) | (a >> (32 - s));
            a = a + b;
        }

        private static void hh(ref uint a, uint b, uint c, uint d, uint mj, int s, uint ti)
        {
            a = a + h(b, c, d) + mj + ti;
            a = (a << s) | (a >> (32 - s));
            a = a + b;
        }

        private static void ii(ref uint a, uint b, uint c, uint d, uint mj, int s, uint ti)
        {
            a = a + i(b, c, d) + mj + ti;
            a = (a << s) | (a >> (32 - s));
            a = a + b;
        }

        /// <summary>
        /// Loads the standard MD5 starting values. Every hash must begin from these, because
        /// otherwise the registers still hold the last hash's result.
        /// </summary>
        private static void md5_init()
        {
            a = 0x67452301;
            b = 0xefcdab89;
            c = 0x98badcfe;
            d = 0x10325476;
        }

        /// <summary>
        /// Pads the input to a multiple of 64 bytes: one 0x80 byte, n zero bytes, then the bit
        /// length as 8 little-endian bytes. It returns the result as 32-bit words; _1Length is the
        /// padded byte count.
        /// </summary>
        private static uint[] md5_append(byte[] input)
        {
            int n = 0;
            int flag = 1;
            int _1Length = 0;
            int length = input.Length;
            // a is the byte count in the last partial block; the padding must bring it to 56 so
            // that the 8 length bytes end the block.
            int a = length % 64;
            if (a < 56)
            {
                // For a 3-byte input, n = 52, and 3 + 1 + 52 + 8 = 64 = _1Length.
                n = 55 - a;
                _1Length = length - a + 64;
            }
            else if (a == 56)
            {
                // Exactly 56 leaves no room for the length, so a whole extra block is added: a
                // 56-byte input pads to 56 + 1 + 63 + 8 = 128 bytes.
                n = 63;
                flag = 1;
                _1Length = length + 72;
            }
            else
            {
                // For a 60-byte input, n = 59, and 60 + 1 + 59 + 8 = 128 = _1Length.
                n = 63 - a + 56;
                _1Length = length + 64 - a + 64;
            }

            JalriTo.Net.Stream input_1 = new JalriTo.Net.Stream();
            input_1.writeBytes(input);
            if (flag == 1)
            {
                input_1.writeByte(0x80);
            }
            for (int i = 0; i < n; i++)
            {
                input_1.writeByte(0);
            }

            //Padding the length.
            ulong num5 = (ulong)length * 8;
            // Length in bits, low byte first: a 3-byte input gives 24, written as 0x18 followed by
            // seven zero bytes.
            byte num6 = (byte)(num5 & 0xffL);
            byte num7 = (byte)((num5 >> 8) & 0xffL);
            byte num8 = (byte)((num5 >> 0x10) & 0xffL);
            byte num9 = (byte)((num5 >> 0x18) & 0xffL);
            byte num10 = (byte)((num5 >> 0x20) & 0xffL);
            byte num11 = (byte)((num5 >> 40) & 0xffL);
            byte num12 = (byte)((num5 >> 0x30) & 0xffL);
            byte num13 = (byte)(num5 >> 0x38);
            input_1.writeByte(num6);
            input_1.writeByte(num7);
            input_1.writeByte(num8);
            input_1.writeByte(num9);
            input_1.writeByte(num10);
            input_1.writeByte(num11);
            input_1.writeByte(num12);
            input_1.writeByte(num13);

            byte[] array = input_1.getBytesM();

            uint[] output = new uint[_1Length / 4];

            //Group of 32 bits.
            long offset = 0;
            for (long i2 = 0; offset < _1Length; offset = offset + 4)
            {
                // Packs four bytes little-endian, so bytes 01 02 03 04 become 0x04030201.
                output[i2] = array[offset] |
                    (((uint)array[offset + 1]) << 8) |
                    (((uint)array[offset + 2]) << 0x10) |
                    (((uint)array[offset + 3]) << 0x18);
                i2++;
            }

            return output;
        }

        /// <summary>
        /// Compresses each 16-word block into the static registers and returns a new array with
        /// their final values; x.Length must be a multiple of 16.
        /// </summary>
        private static uint[] md5_trasform(uint[] x)
        {
            uint _3a = 0;
            uint _3b = 0;
            uint _3c = 0;
            uint _3d = 0;
            for (int i = 0; i < x.Length; i = i + 16)
            {
                _3a = a;
                _3b = b;
                _3c = c;
                _3d = d;

                #region Transform.
                // Round one reads the block words in order; each step updates the next register in
                // the cycle a, d, c, b.
                ff(ref a, b, c, d, x[i], s11, 3614090360U);
                ff(ref d, a, b, c, x[i + 1], s12, 3905402710U);
                ff(ref c, d, a, b, x[i + 2], s13, 606105819);
                ff(ref b, c, d, a, x[i + 3], s14, 3250441966U);
                ff(ref a, b, c, d, x[i + 4], s11, 4118548399U);
                ff(ref d, a, b, c, x[i + 5], s12, 1200080426U);
                ff(ref c, d, a, b, x[i + 6], s13, 2821735955U);
                ff(ref b, c, d, a, x[i + 7], s14, 4249261313U);
                ff(ref a, b, c, d, x[i + 8], s11, 1770035416U);
                ff(ref d, a, b, c, x[i + 9], s12, 2336552879U);
                ff(ref c, d, a, b, x[i + 10], s13, 4294925233U);
                ff(ref b, c, d, a, x[i + 11], s14, 2304563134U);
                ff(ref a, b, c, d, x[i + 12], s11, 1804603682U);
                ff(ref d, a, b, c, x[i + 13], s12, 4254626195U);
                ff(ref c, d, a, b, x[i + 14], s13, 2792965006U);
                ff(ref b, c, d, a, x[i + 15], s14, 1236535329U);
                // Round two reads words starting at index 1 and stepping by 5 mod 16 (1, 6, 11, 0,
                // ...), using g.
                gg(ref a, b, c, d, x[i + 1], s21, 4129170786U);
                gg(ref d, a, b, c, x[i + 6], s22, 3225465664U);
                gg(ref c, d, a, b, x[i + 11], s23, 643717713U);
                gg(ref b, c, d, a, x[i], s24, 3921069994U);
                gg(ref a, b, c, d, x[i + 5], s21, 3593408605U);
                gg(ref d, a, b, c, x[i + 10], s22, 38016083U);
                gg(ref c, d, a, b, x[i + 15], s23, 3634488961U);
                gg(ref b, c, d, a, x[i + 4], s24, 3889429448U);
                gg(ref a, b, c, d, x[i + 9], s21, 568446438U);
                gg(ref d, a, b, c, x[i + 14], s22, 3275163606U);
                gg(ref c, d, a, b, x[i + 3], s23, 4107603335U);
                gg(ref b, c, d, a, x[i + 8], s24, 1163531501U);
                gg(ref a, b, c, d, x[i + 13], s21, 2850285829U);
                gg(ref d, a, b, c, x[i + 2], s22, 4243563512U);
                gg(ref c, d, a, b, x[i + 7], s23, 1735328473U);
                gg(ref b, c, d, a, x[i + 12], s24, 2368359562U);
                // Round three starts at index 5 and steps by 3: 5, 8, 11, 14, 1, ...
                hh(ref a, b, c, d, x[i + 5], s31, 4294588738U);
                hh(ref d, a, b, c, x[i + 8], s32, 2272392833U);
                hh(ref c, d, a, b, x[i + 11], s33, 1839030562U);
                hh(ref b, c, d, a, x[i + 14], s34, 4259657740U);
                hh(ref a, b, c, d, x[i + 1], s31, 2763975236U);
                hh(ref d, a, b, c, x[i + 4], s32, 1272893353U);
                hh(ref c, d, a, b, x[i + 7], s33, 4139469664U);
                hh(ref b, c, d, a, x[i + 10], s34, 3200236656U);
                hh(ref a, b, c, d, x[i + 13], s31, 681279174U);
                hh(ref d, a, b, c, x[i], s32, 3936430074U);
                hh(ref c, d, a, b, x[i + 3], s33, 3572445317U);
                hh(ref b, c, d, a, x[i + 6], s34, 76029189U);
                hh(ref a, b, c, d, x[i + 9], s31, 3654602809U);
                hh(ref d, a, b, c, x[i + 12], s32, 3873151461U);
                hh(ref c, d, a, b, x[i + 15], s33, 530742520U);
                hh(ref b, c, d, a, x[i + 2], s34, 3299628645U);
                // Round four starts at index 0 and steps by 7: 0, 7, 14, 5, 12, ...
                ii(ref a, b, c, d, x[i], s41, 4096336452U);
                ii(ref d, a, b, c, x[i + 7], s42, 1126891415U);
                ii(ref c, d, a, b, x[i + 14], s43, 2878612391U);
                ii(ref b, c, d, a, x[i + 5], s44, 4237533241U);
                ii(ref a, b, c, d, x[i + 12], s41, 1700485571U);
                ii(ref d, a, b, c, x[i + 3], s42, 2399980690U);
                ii(ref c, d, a, b, x[i + 10], s43, 4293915773U);
                ii(ref b, c, d, a, x[i + 1], s44, 2240044497U);
                ii(ref a, b, c, d, x[i + 8], s41, 1873313359U);
                ii(ref d, a, b, c, x[i + 15], s42, 4264355552U);
                ii(ref c, d, a, b, x[i + 6], s43, 2734768916U);
                ii(ref b, c, d, a, x[i + 13], s44, 1309151649U);
                ii(ref a, b, c, d, x[i + 4], s41, 4149444226U);
                ii(ref d, a, b, c, x[i + 11], s42, 3174756917U);
                ii(ref c, d, a, b, x[i + 2], s43, 718787259U);
                ii(ref b, c, d, a, x[i + 9], s44, 3951481745U);
                #endregion

                // Feed-forward: adding the saved values makes each block's result depend on the
                // state before it.
                a = a + _3a;
                b = b + _3b;
                c = c + _3c;
                d = d + _3d;
            }
            return new uint[] { a, b, c, d };
        }

        /// <summary>
        /// Resets the registers, pads and compresses the input, then writes the four result words
        /// low byte first into 16 bytes.
        /// </summary>
        public static byte[] md5array(byte[] input)
        {
            md5_init();
            uint[] source = md5_append(input);
            uint[] _trasform = md5_trasform(source);

            byte[] result = new byte[_trasform.Length * 4];
            int index = 0;
            int j = 0;
            while (index < _trasform.Length)
            {
                result[j] = (byte)(_trasform[index] & 0xffL);
                result[j + 1] = (byte)((_trasform[index] >> 8) & 0xffL);
                result[j + 2] = (byte)((_trasform[index] >> 0x10) & 0xffL);
                result[j + 3] = (byte)((_trasform[index] >> 0x18) & 0xffL);
                index++;
                j += 4;
            }

            return result;
        }

        /// <summary>
        /// Writes two hex digits per byte, so a 16-byte digest yields 32 characters; byte 10
        /// becomes "0a", or "0A" when uppercase.
        /// </summary>
        public static string arraytohexstring(byte[] array,bool uppercase)
        {
            string result = string.Empty;
            string format = "x2";
            if (uppercase)
            {
                format = "X2";
            }
            foreach(byte index in array)
            {
                result += index.ToString(format);
            }
            return result;
        }


        /// <summary>
        /// Hashes text by casting each char to a byte, which keeps only its low 8 bits: a character
        /// such as U+0141 becomes byte 0x41. Returns lowercase hex.
        /// </summary>
        public static string mdstring(string message)
        {
            char[] input = message.ToCharArray();
            byte[] source = new byte[input.Length];
            for(int i =0;i<input.Length;i++)
            {
                source[i] = (byte)input[i];
            }
            byte[] result = md5array(source);
            return arraytohexstring(result, false);

        }

        public static string md5(string input)
        {
            md5_init();
            char[] mid = input.ToCharArray();
            byte[] source = new byte[mid.Length];
            for(int i=0;i<mid.Length;i++)
            {
                source[i] = (byte)mid[i];
            }
            byte[] result = md5array(source);
            return arraytohexstring(result, false);
        }

        /// <summary>
        /// Hashes the input with md5 and compares ignoring case, so an uppercase hex hash also
        /// matches; any other string returns false.
        /// </summary>
        public static bool verify(string input,string hash)
        {
            string _input = md5(input);
            System.StringComparer compare = System.StringComparer.OrdinalIgnoreCase;
            if(compare.Compare(_input,hash)==0)
            {
                return true;
            }
            return false;
        }
    }
}
