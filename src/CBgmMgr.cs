using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000004 RID: 4
public class CBgmMgr
{
	// Token: 0x0600001D RID: 29 RVA: 0x00002AEC File Offset: 0x00000CEC
	private CBgmMgr()
	{
		CBgmMgr.mpInstance = null;
	}

	// Token: 0x0600001E RID: 30 RVA: 0x00002AFA File Offset: 0x00000CFA
	public static CBgmMgr GetInst()
	{
		if (CBgmMgr.mpInstance == null)
		{
			CBgmMgr.mpInstance = new CBgmMgr();
		}
		return CBgmMgr.mpInstance;
	}

	// Token: 0x0600001F RID: 31 RVA: 0x00002B12 File Offset: 0x00000D12
	public void Create()
	{
		this.mAudioArray = new List<AudioSource>();
	}

	// Token: 0x06000020 RID: 32 RVA: 0x00002B1F File Offset: 0x00000D1F
	public int GetCount()
	{
		return this.mAudioArray.Count;
	}

	// Token: 0x06000021 RID: 33 RVA: 0x00002B2C File Offset: 0x00000D2C
	public void SetAudioBundle(CAudioBundle tBundle)
	{
		this.mpAudioBundle = tBundle;
		UnityEngine.Object.DontDestroyOnLoad(this.mpAudioBundle);
	}

	// Token: 0x06000022 RID: 34 RVA: 0x00002B40 File Offset: 0x00000D40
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

	// Token: 0x06000023 RID: 35 RVA: 0x00002B86 File Offset: 0x00000D86
	public void Play(int tIndex)
	{
		if (tIndex < this.mpAudioBundle.mArray.Length)
		{
			this.mAudioArray[tIndex].gameObject.SetActive(true);
			this.mAudioArray[tIndex].Play();
		}
	}

	// Token: 0x06000024 RID: 36 RVA: 0x00002BBC File Offset: 0x00000DBC
	public void Stop(int tIndex)
	{
		if (tIndex < this.mpAudioBundle.mArray.Length)
		{
			this.mAudioArray[tIndex].Stop();
			this.mAudioArray[tIndex].gameObject.SetActive(false);
		}
	}

	// Token: 0x06000025 RID: 37 RVA: 0x00002BEF File Offset: 0x00000DEF
	public void Pause(int tIndex)
	{
		if (tIndex < this.mpAudioBundle.mArray.Length)
		{
			this.mAudioArray[tIndex].Pause();
		}
	}

	// Token: 0x06000026 RID: 38 RVA: 0x00002C14 File Offset: 0x00000E14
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

	// Token: 0x06000027 RID: 39 RVA: 0x00002C51 File Offset: 0x00000E51
	public bool ChkSound()
	{
		return this.mAudioArray[0].mute;
	}

	// Token: 0x06000028 RID: 40 RVA: 0x00002C64 File Offset: 0x00000E64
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

	// Token: 0x06000029 RID: 41 RVA: 0x00002CD4 File Offset: 0x00000ED4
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

	// Token: 0x0400002B RID: 43
	private static CBgmMgr mpInstance = null;

	// Token: 0x0400002C RID: 44
	private CAudioBundle mpAudioBundle;

	// Token: 0x0400002D RID: 45
	private List<AudioSource> mAudioArray;
}
