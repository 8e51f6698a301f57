using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x0200000A RID: 10
public class CEffectMgr
{
	// Token: 0x0600003B RID: 59 RVA: 0x00002FA3 File Offset: 0x000011A3
	private CEffectMgr()
	{
		CEffectMgr.mpInstance = null;
	}

	// Token: 0x0600003C RID: 60 RVA: 0x00002FB1 File Offset: 0x000011B1
	public static CEffectMgr GetInst()
	{
		if (CEffectMgr.mpInstance == null)
		{
			CEffectMgr.mpInstance = new CEffectMgr();
		}
		return CEffectMgr.mpInstance;
	}

	// Token: 0x0600003D RID: 61 RVA: 0x00002FC9 File Offset: 0x000011C9
	public void Create()
	{
		this.mAudioArray = new List<AudioSource>();
	}

	// Token: 0x0600003E RID: 62 RVA: 0x00002FD6 File Offset: 0x000011D6
	public void SetAudioBundle(CAudioBundle tBundle)
	{
		this.mpAudioBundle = tBundle;
		UnityEngine.Object.DontDestroyOnLoad(this.mpAudioBundle);
	}

	// Token: 0x0600003F RID: 63 RVA: 0x00002FEC File Offset: 0x000011EC
	public void Build()
	{
		int num = 0;
		int num2 = this.mpAudioBundle.mArray.Length;
		num = 0;
		while (num < num2)
		{
			this.mAudioArray.Add(this.mpAudioBundle.mArray[num]);
			num++;
		}
	}

	// Token: 0x06000040 RID: 64 RVA: 0x00003032 File Offset: 0x00001232
	public void Play(int tIndex)
	{
		if (tIndex < this.mpAudioBundle.mArray.Length)
		{
			this.mAudioArray[tIndex].Play();
		}
	}

	// Token: 0x06000041 RID: 65 RVA: 0x00003055 File Offset: 0x00001255
	public void Stop(int tIndex)
	{
		if (tIndex < this.mpAudioBundle.mArray.Length)
		{
			this.mAudioArray[tIndex].Stop();
		}
	}

	// Token: 0x06000042 RID: 66 RVA: 0x00003078 File Offset: 0x00001278
	public void Pause(int tIndex)
	{
		if (tIndex < this.mpAudioBundle.mArray.Length)
		{
			this.mAudioArray[tIndex].Pause();
		}
	}

	// Token: 0x06000043 RID: 67 RVA: 0x000030A4 File Offset: 0x000012A4
	public bool IsPlaying(int tIndex)
	{
		bool result = false;
		if (tIndex < 0)
		{
			return result;
		}
		if (tIndex > this.mAudioArray.Count - 1)
		{
			return result;
		}
		result = this.mAudioArray[tIndex].isPlaying;
		return result;
	}

	// Token: 0x06000044 RID: 68 RVA: 0x000030E1 File Offset: 0x000012E1
	public bool ChkSound()
	{
		return this.mAudioArray[0].mute;
	}

	// Token: 0x06000045 RID: 69 RVA: 0x000030F4 File Offset: 0x000012F4
	public void DoSoundOff()
	{
		if (this.mAudioArray == null)
		{
			return;
		}
		int num = 0;
		int count = this.mAudioArray.Count;
		for (num = 0; num < count; num++)
		{
			AudioSource audioSource = null;
			audioSource = this.mAudioArray[num];
			audioSource.mute = true;
		}
	}

	// Token: 0x06000046 RID: 70 RVA: 0x00003100 File Offset: 0x00001300
	public void DoSoundOn()
	{
		if (this.mAudioArray == null)
		{
			return;
		}
		int num = 0;
		int count = this.mAudioArray.Count;
		for (num = 0; num < count; num++)
		{
			AudioSource audioSource = null;
			audioSource = this.mAudioArray[num];
			audioSource.mute = false;
		}
	}

	// Token: 0x0400004A RID: 74
	private static CEffectMgr mpInstance = null;

	// Token: 0x0400004B RID: 75
	private CAudioBundle mpAudioBundle;

	// Token: 0x0400004C RID: 76
	private List<AudioSource> mAudioArray;
}
