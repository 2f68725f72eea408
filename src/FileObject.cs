/*
 * Root object deserialized from FileContent.xml, holding its id–text entries.
 */
using System.Collections.Generic;

public class FileObject
{
	public List<FileContentObject> contentList = new List<FileContentObject>();
	
}
