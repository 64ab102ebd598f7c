/*
 * Stand-in for the Galralin framework's stream content: a named stream handed to a service.
 */
namespace Ixtetor.Galralin.Content;

public interface IRemoteStreamContent
{
    string FileName { get; }

    Stream GetStream();
}

public class RemoteStreamContent(Stream stream, string fileName) : IRemoteStreamContent
{
    public string FileName { get; } = fileName;

    public Stream GetStream() => stream;
}
