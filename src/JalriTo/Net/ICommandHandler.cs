using System.IO;

namespace JalriTo.Net
{
	/// <summary>
	/// 命令处理接口。
	/// </summary>
	public interface ICommandHandler
	{
		/// <summary>
		/// 当命令到达的时候调用的函数。
		/// </summary>
		/// <param name="inData">命令数据流。</param>
		void OnCommandReceived(Stream inData);
	}
}
