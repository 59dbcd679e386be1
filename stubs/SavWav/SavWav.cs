// Stand-in for the SavWav utility (SavWav.Save(filename, AudioClip)): writes a real 16-bit PCM WAV of the clip's samples to <persistentDataPath>/<filename>.wav.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class SavWav
{
    public static bool Save(string filename, AudioClip clip)
    {
        if (clip == null) throw new ArgumentNullException("clip");
        if (!filename.ToLowerInvariant().EndsWith(".wav")) filename += ".wav";
        string path = Path.Combine(Application.persistentDataPath, filename);
        Directory.CreateDirectory(Path.GetDirectoryName(path));

        int channels = Math.Max(clip.channels, 1);
        int frequency = clip.frequency;
        var samples = new float[clip.samples * clip.channels];
        if (samples.Length > 0) clip.GetData(samples, 0);

        int dataBytes = samples.Length * 2;
        using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
        using (var w = new BinaryWriter(fs))
        {
            w.Write(Encoding.ASCII.GetBytes("RIFF"));
            w.Write(36 + dataBytes);
            w.Write(Encoding.ASCII.GetBytes("WAVE"));
            w.Write(Encoding.ASCII.GetBytes("fmt "));
            w.Write(16);
            w.Write((short)1);
            w.Write((short)channels);
            w.Write(frequency);
            w.Write(frequency * channels * 2);
            w.Write((short)(channels * 2));
            w.Write((short)16);
            w.Write(Encoding.ASCII.GetBytes("data"));
            w.Write(dataBytes);
            foreach (float s in samples)
                w.Write((short)(Math.Max(-1f, Math.Min(1f, s)) * short.MaxValue));
        }
        return true;
    }
}
