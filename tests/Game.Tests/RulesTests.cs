/*
 * Checks the game's own helpers against fixed expectations. Cell ids map to rows and columns,
 * numbered from 1 row by row. A completed purchase unlocks only what its pay type covers. The byte
 * stream writes and reads values high byte first, and the project's MD5 helper matches the
 * platform digest for many input lengths. Only the unlock test calls Start() first, since it reads
 * and changes purchase state; the other tests need no running host.
 */
using JalriTo.Net;
using Xunit;

namespace Game.Tests
{
	/// <summary>The rules the game's own added classes hold: cell numbering, unlocks, the byte stream; and the MD5 hash its files are keyed by.</summary>
	public class RulesTests : HostTest
	{
		[Fact]
		public void CellNumbersRunRowByRowFromOne()
		{
			// Ids are 1-based. Id cols is the last cell of row 1 and cols + 1 the first of row 2,
			// so an off-by-one in either helper fails at these edges.
			int cols = CubeConst.cols;
			Assert.Equal(1, Tools.GetRow(1));
			Assert.Equal(1, Tools.GetCol(1));
			Assert.Equal(1, Tools.GetRow(cols));
			Assert.Equal(cols, Tools.GetCol(cols));
			Assert.Equal(2, Tools.GetRow(cols + 1));
			Assert.Equal(1, Tools.GetCol(cols + 1));
		}

		[Fact]
		public void UnlocksOpenOnlyWhatACompletedPurchaseBought()
		{
			Start();
			// Before any purchase, both level mode 2 and dare mode are locked.
			Assert.False(Tools.IsUnlockGame(CubeConst.GAME_MODE_LEVEL, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2));
			Assert.False(Tools.IsUnlockDareMode());

			Tools.ProcessPaySuccess(CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2);
			Assert.True(Tools.IsUnlockGame(CubeConst.GAME_MODE_LEVEL, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_2));
			Assert.False(Tools.IsUnlockGame(CubeConst.GAME_MODE_LEVEL, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_3));
			Assert.False(Tools.IsUnlockDareMode());

			// The plain level-mode pay type opens level mode 6 as well, yet dare mode stays locked
			// after both purchases.
			Tools.ProcessPaySuccess(CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE);
			Assert.True(Tools.IsUnlockGame(CubeConst.GAME_MODE_LEVEL, CubeConst.PAY_TYPE_UNLOCK_LEVEL_MODE_6));
			Assert.False(Tools.IsUnlockDareMode());
		}

		[Fact]
		public void StreamReadsBackWhatItWroteInOneByteOrder()
		{
			var s = new Stream();
			s.writeInt(-2);
			s.writeShort(-3);
			// The bytes 0, 8 are the string's length, 8, high byte first, ahead of its eight
			// bytes.
			s.writeBytes(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 0, 8, 0xE5, 0xBE, 0xAE, 0xE5, 0x8D, 0x9A, (byte)'o', (byte)'k' });   // a long, then "微博ok" as the server sends it
			// -2 as a four-byte int is FF FF FF FE and -3 as a short is FF FD, so getBytesM holds
			// the written bytes high byte first.
			Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFE, 0xFF, 0xFD }, s.getBytesM()[..6]);
			Assert.Equal(-2, s.readInt());
			Assert.Equal(-3, s.readShort());
			Assert.Equal(0x0102030405060708, s.readLong());
			Assert.Equal("微博ok", s.readString());
			// Every written byte has been read, so one more read throws rather than returning
			// zero.
			Assert.Throws<System.IO.EndOfStreamException>(() => s.readInt());
		}

		[Fact]
		public void Md5OfEveryLengthIsTheStandardDigest()
		{
			// 0 covers empty input and 64 one exact block; the others sit just either side of the
			// padding limits.
			foreach (int n in new[] { 0, 3, 55, 56, 57, 60, 64, 119, 120, 121 })   // 56 and 120: the padding takes a block of its own
			{
				string text = new string('a', n);
				string md5 = System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.ASCII.GetBytes(text))).ToLowerInvariant();
				Assert.Equal(md5, JalriTo.Utils.YYMD5.md5(text));
				// verify accepts the uppercase digest of the same text.
				Assert.True(JalriTo.Utils.YYMD5.verify(text, md5.ToUpperInvariant()));
			}
		}
	}
}
