/*
 * Offers named screen effects built on the base class's shake, fade and blink effects. A blink
 * fades a colour in and then out. Each call tags both stages with fresh GUID payloads and stores
 * any given completion callbacks under them. When the blink effect reports a finished stage, the
 * payload of its current stage selects the callback, which runs once and is removed. The tutorial
 * die and finish effects wait the given delay in a coroutine before a black blink.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Classes.Core.Effects;
using DG.Tweening;
using UnityEngine;

namespace Assets.Classes.Game
{
	public class TelbetorGameEffects : GameEffectsImplementationBase<TelbetorGameEffects>
	{
		public BlinkEffect Blink { get; private set; }

		/// <summary>
		/// Maps blink stage payloads to callbacks. It is created in Awake, so blinks that register
		/// callbacks need Awake to have run.
		/// </summary>
		private Dictionary<string, Action> callbacks;

		public void PlayTeleportationEffects()
		{
			// Black fades in over 0.5 s and out over 0.2 s, with no callbacks.
			BlinkColor(new Color(0.0f, 0.0f, 0.0f, 1.0f), 0.5f, 0.2f, null, null);
		}

		public void PlayExplosionEffects()
		{
			Shake();
			WhiteBlink(0.12f, 0.1f, null, null);
		}

		public void PlayJumpCompleteEffect()
		{
			ShortShake();
		}

		public void PlayTutorialDieEffects(float delay, Action blinkInComplete)
		{
			StartCoroutine(PlayTutorialDieEffectsInternal(delay, blinkInComplete));
		}

		public void PlayTutorialFinishEffects(float delay, Action blinkInComplete)
		{
			StartCoroutine(PlayTutorialFinishEffectsInternal(delay, blinkInComplete));
		}

        public void PlayTutorialStartEffects()
        {
			GetEffect<FadeEffect>().StartFade(new FadeEffect.FadeInfo(new Color(0.0f, 0.0f, 0.0f, 1.0f),
				new Color(0.0f, 0.0f, 0.0f, 0.0f),
				1.3f, Ease.Linear));
        }

        private IEnumerator PlayTutorialDieEffectsInternal(float delay, Action blinkInComplete)
        {
			yield return new WaitForSeconds(delay);

			BlinkColor(new Color(0.0f, 0.0f, 0.0f, 1.0f), 0.2f, 0.4f, blinkInComplete, null);
        }

        private IEnumerator PlayTutorialFinishEffectsInternal(float delay, Action blinkInComplete)
        {
			yield return new WaitForSeconds(delay);

			BlinkColor(new Color(0.0f, 0.0f, 0.0f, 1.0f), 0.2f, 1.4f, blinkInComplete, null);
        }
		 
		public void Shake()
		{
			GetEffect<ShakeEffect>().Shake(ShakeEffect.ShakeInfo.Default);
		}

		public void ShortShake()
		{
			// Uses a custom ShakeInfo instead of Default for the jump-complete effect.
			GetEffect<ShakeEffect>().Shake(new ShakeEffect.ShakeInfo(new Vector3(0.048f, 0.048f, 0.0f), 0.25f));
		}

		/// <summary>
		/// Payloads with no stored callback are ignored. Removing the entry after the call makes
		/// each callback run only once.
		/// </summary>
		private void OnBlinkStageComplete(string payload)
		{
			if (callbacks.ContainsKey(payload) && callbacks[payload] != null)
			{
				callbacks[payload]();
				callbacks.Remove(payload);
			}
		}

		private void OnBlinkInComplete(object s, EventArgs a)
		{
			OnBlinkStageComplete(Blink.CurrentIn.Payload);
		}

		private void OnBlinkOutComplete(object s, EventArgs a)
		{
			OnBlinkStageComplete(Blink.CurrentOut.Payload);	
		}

		public void WhiteBlink(Action inComplete, Action outComplete)
		{
			WhiteBlink(0.2f, 0.3f, inComplete, outComplete);
		}

		public void WhiteShortBlink(Action inComplete, Action outComplete)
		{
			WhiteBlink(0.08f, 0.2f, inComplete, outComplete);
		}

		/// <summary>
		/// Peaks at 0.88 alpha rather than full white. Fresh GUIDs keep the keys unique, so Add
		/// never collides with callbacks still waiting.
		/// </summary>
		public void WhiteBlink(float inTime, float outTime, Action inComplete, Action outComplete)
		{
			var inPayload = Guid.NewGuid().ToString();
			var outPayload = Guid.NewGuid().ToString();
			Blink.Play(new FadeEffect.FadeInfo(new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 0.88f), inTime, Ease.Linear, inPayload),
				new FadeEffect.FadeInfo(new Color(1.0f, 1.0f, 1.0f, 0.88f), new Color(1.0f, 1.0f, 1.0f, 0.0f), outTime, Ease.Linear, outPayload));
			if (inComplete != null)
			{
				callbacks.Add(inPayload, inComplete);
			} 
		
		    if (outComplete != null)
		    {
		        callbacks.Add(outPayload, outComplete);
		    }
		}

		/// <summary>
		/// Works like WhiteBlink but peaks at full alpha in the given colour. For example, the
		/// tutorial finish blink turns black over 0.2 s and clears over 1.4 s, with blinkInComplete
		/// running at full black.
		/// </summary>
		public void BlinkColor(Color c, float inTime, float outTime, Action inComplete, Action outComplete)
		{
			var inPayload = Guid.NewGuid().ToString();
			var outPayload = Guid.NewGuid().ToString();
			Blink.Play(new FadeEffect.FadeInfo(new Color(c.r, c.g, c.b, 0.0f), new Color(c.r, c.g, c.b, 1.0f), inTime, Ease.Linear, inPayload),
				new FadeEffect.FadeInfo(new Color(c.r, c.g, c.b, 1.0f), new Color(c.r, c.g, c.b, 0.0f), outTime, Ease.Linear, outPayload));
			if (inComplete != null)
			{
				callbacks.Add(inPayload, inComplete);
			} 
		
		    if (outComplete != null)
		    {
		        callbacks.Add(outPayload, outComplete);
		    }
		}

		/// <summary>
		/// When no BlinkEffect is found, Blink stays null and no stage handlers are attached.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			callbacks = new Dictionary<string, Action>();
			Blink = GetEffect<BlinkEffect>();

			if (Blink != null)
			{
				Blink.InComplete += OnBlinkInComplete;
				Blink.OutComplete += OnBlinkOutComplete;
			}
		}
	}
}
