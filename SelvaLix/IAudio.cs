/*
 * Contract for playing MP3 or WAV files by path, each returning bool.
 */
namespace SelvaLix
{
    public interface IAudio
    {
        bool PlayMp3File(string filePath);
        bool PlayWavFile(string filePath);
    }
}
