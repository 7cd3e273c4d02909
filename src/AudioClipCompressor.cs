using System;
using Chat.Voice;
using UnityEngine;

/// <summary>
/// Turns a recorded voice clip into the bytes sent through the chat server and back: mono
/// samples at the band's rate (Narrow: 8000 Hz) as 16-bit little-endian PCM, with a gain applied
/// on each side.
/// </summary>
public static class AudioClipCompressor
{
	/// <summary>
	/// The first samples of clip (its first channel), times gain, as 16-bit PCM bytes.
	/// </summary>
	public static byte[] CompressAudioClip(AudioClip clip, int samples, BandMode mode, float gain)
	{
		int channels = Math.Max(1, clip.channels);
		samples = Math.Min(samples, clip.samples);
		float[] data = new float[samples * channels];
		clip.GetData(data, 0);
		byte[] bytes = new byte[samples * 2];
		for (int i = 0; i < samples; i++)
		{
			short s = ToShort(data[i * channels] * gain);
			bytes[i * 2] = (byte)(s & 0xff);
			bytes[i * 2 + 1] = (byte)((s >> 8) & 0xff);
		}
		return bytes;
	}

	/// <summary>
	/// A clip of samples samples at the band's rate made from 16-bit PCM bytes, times gain.
	/// </summary>
	public static AudioClip DecompressAudioClip(byte[] data, int samples, int channels, bool threeD, BandMode mode, float gain)
	{
		samples = Math.Min(samples, data.Length / 2);
		channels = Math.Max(1, channels);
		float[] pcm = new float[samples * channels];
		for (int i = 0; i < samples; i++)
		{
			short s = (short)(data[i * 2] | (data[i * 2 + 1] << 8));
			float v = Mathf.Clamp(s / 32768f * gain, -1f, 1f);
			for (int c = 0; c < channels; c++)
			{
				pcm[i * channels + c] = v;
			}
		}
		AudioClip clip = AudioClip.Create("voice", Math.Max(1, samples), channels, (int)mode, threeD, false);
		clip.SetData(pcm, 0);
		return clip;
	}

	private static short ToShort(float v)
	{
		v = Mathf.Clamp(v, -1f, 1f);
		return (short)Mathf.RoundToInt(v * 32767f);
	}
}
