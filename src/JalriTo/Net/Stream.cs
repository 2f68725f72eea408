using System.IO;
using System.Text;

namespace JalriTo.Net
{
	/// <summary>
	/// The game's own byte stream (written from its callers: WeiboBoard, YYMD5, CubeService). Writes
	/// append at the end; reads go on from their own cursor, which starts at 0 (callers write a whole
	/// reply, then read it from the start). Numbers are big-endian like Java's DataOutputStream, and a
	/// string is its UTF-8 bytes after a 2-byte big-endian length, like writeUTF.
	/// </summary>
	public class Stream
	{
		MemoryStream m_buf = new MemoryStream();
		int m_read = 0;

		public void writeByte(byte b) {
			m_buf.WriteByte(b);
		}

		public void writeBytes(byte[] data) {
			m_buf.Write(data, 0, data.Length);
		}

		public void writeShort(short v) {
			_write(v, 2);
		}

		public void writeInt(int v) {
			_write(v, 4);
		}

		/// <summary>All bytes written so far.</summary>
		public byte[] getBytesM() {
			return m_buf.ToArray();
		}

		public short readShort() {
			return (short)_read(2);
		}

		public int readInt() {
			return (int)_read(4);
		}

		public long readLong() {
			return _read(8);
		}

		public string readString() {
			int n = (int)(_read(2) & 0xFFFF);
			_need(n);
			string s = Encoding.UTF8.GetString(m_buf.GetBuffer(), m_read, n);
			m_read += n;
			return s;
		}

		void _write(long v, int n) {
			for(int i = n - 1; i >= 0; i--) {
				m_buf.WriteByte((byte)(v >> (i * 8)));
			}
		}

		long _read(int n) {
			_need(n);
			byte[] b = m_buf.GetBuffer();
			long v = 0;
			for(int i = 0; i < n; i++) {
				v = (v << 8) | b[m_read++];
			}
			// sign-extend the shorter numbers
			if(n < 8) {
				v = (v << (64 - n * 8)) >> (64 - n * 8);
			}
			return v;
		}

		void _need(int n) {
			if(m_read + n > m_buf.Length) {
				throw new EndOfStreamException("JalriTo.Net.Stream: read past the end");
			}
		}
	}
}
