/// <summary>
/// Holds one id and its text, an entry in FileObject's list.
/// </summary>
public class FileContentObject
{
	public int id;
	public string content;
		
}
