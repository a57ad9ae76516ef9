/*
 * A disposable handle to one mod: its listing text and tags, images loaded on request, and an
 * install status with a settable callback for status changes.
 */
using System;
using Calviren.Platform.ModIO.Interface;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Calviren.Platform
{
	public interface IModReference : IDisposable
	{
		string Id { get; }
		string Name { get; }
		string CreatorName { get; }
		string Description { get; }
		string Summary { get; }
		string[] Tags { get; }
		ModStatus Status { get; }
		Action<ModStatus> OnStatusChanged { get; set; }
		UniTask<Texture2D> LoadCreatorAvatar();
		UniTask<Texture2D> LoadImage();
		bool IsInstalled();
		UniTask<(bool Success, string ErrorMessage)> Install();
	}
}
