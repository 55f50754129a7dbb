/*
 * Lazily computes and caches reverberation results per channel and filter slot, with one cache per
 * AudioFile. GetForFile hands out the shared instance from a locked static dictionary. The file's
 * Exit event removes that instance, and its Change event clears every slot's CalcFlag. Each getter
 * goes through GetRevTimeDef, which runs CalcIfNecessary first, so clearing a flag makes the next
 * read recompute the slot from the current Settings. Decay getters return NaN, and GetNinf returns
 * -1, when the slot's matching Valid field is 0.
 */
using PrideRia.App.Settings;
using PrideRia.Services;
using IxvoRix;
using System;
using System.Collections.Generic;

internal sealed class ReverbTimeCache
{
    private AudioFile _af;
    /// <summary>
    /// Grid of results indexed [channel, filter id], with 0x31 slots per channel, sized from the
    /// channel count at construction.
    /// </summary>
    private RevTimeDef[,] rtdef;
    private bool _isRegistered;
    /// <summary>
    /// Set on the first failing calculation and never cleared here, so each instance reports at
    /// most one error to ErrorHandler.
    /// </summary>
    private bool _lastErrorResult;
    /// <summary>
    /// Starts at DateTime ticks 0, so the first IsRegistered call cannot take the cached-interval
    /// shortcut.
    /// </summary>
    private DateTime lastChecked = new DateTime(0L);
    /// <summary>
    /// Shared across threads; every access in the shown code locks this dictionary.
    /// </summary>
    private static Dictionary<AudioFile, ReverbTimeCache> instances = new Dictionary<AudioFile, ReverbTimeCache>();

    private ReverbTimeCache(AudioFile pAf)
    {
        this._af = pAf;
        // Subscribing these handlers ties the cache's lifetime to the file's events. Removing the
        // entry on Exit makes a later GetForFile build a fresh cache.
        this._af.Exit += delegate (object sender, EventArgs e)
        {
            Dictionary<AudioFile, ReverbTimeCache> instances = ReverbTimeCache.instances;
            lock (instances)
            {
                if (ReverbTimeCache.instances.ContainsKey(this._af))
                {
                    ReverbTimeCache.instances.Remove(this._af);
                }
            }
        };
        this._af.Change += delegate (object sender, EventArgs e)
        {
            this.ResetFlags();
        };
        // ReInit must run before ResetFlags, because ResetFlags writes into the grid ReInit
        // allocates.
        this.ReInit();
        this.ResetFlags();
    }

    /// <summary>
    /// Lookup and insertion happen under a single lock, so two threads asking for the same file get
    /// one shared instance.
    /// </summary>
    internal static ReverbTimeCache GetForFile(AudioFile pAf)
    {
        ReverbTimeCache channel;
        Dictionary<AudioFile, ReverbTimeCache> instances = ReverbTimeCache.instances;
        lock (instances)
        {
            if (ReverbTimeCache.instances.ContainsKey(pAf))
            {
                return ReverbTimeCache.instances[pAf];
            }
            ReverbTimeCache item = new ReverbTimeCache(pAf);
            ReverbTimeCache.instances.Add(pAf, item);
            channel = item;
        }
        return channel;
    }

    /// <summary>
    /// Marks every slot as not computed. Results are recomputed only when a getter next reads them.
    /// </summary>
    internal void ResetFlags()
    {
        for (int i = 0; i < this._af.Channels; i++)
        {
            for (int j = 0; j < 0x31; j++)
            {
                this.rtdef[i, j].CalcFlag = 0;
            }
        }
    }

    internal float GetNoise(int pChannel, FilterId pFilterId) => 
        this.GetRevTimeDef(pChannel, pFilterId).Noise;

    internal float GetInr(int pChannel, FilterId pFilterId) => 
        this.GetRevTimeDef(pChannel, pFilterId).INR;

    internal float GetPnr(int pChannel, FilterId pFilterId) => 
        this.GetRevTimeDef(pChannel, pFilterId).PNR;

    internal float GetSnr(int pChannel, FilterId pFilterId) => 
        this.GetRevTimeDef(pChannel, pFilterId).SNR;

    /// <summary>
    /// This getter and the Get10 through GetCorrXY getters below follow one pattern. Each reads the
    /// slot twice through GetRevTimeDef, and each read calls CalcIfNecessary. The value is returned
    /// only when its own Valid field is nonzero.
    /// </summary>
    internal float GetEdt(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).ValidEDT != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).EDT;
        }
        return float.NaN;
    }

    internal float Get10(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).Valid10 != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).T10;
        }
        return float.NaN;
    }

    internal float Get20(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).Valid20 != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).T20;
        }
        return float.NaN;
    }

    internal float Get30(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).Valid30 != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).T30;
        }
        return float.NaN;
    }

    internal float GetX(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).ValidX != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).TX;
        }
        return float.NaN;
    }

    internal float GetXY(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).ValidXY != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).TXY;
        }
        return float.NaN;
    }

    internal float GetCorrEdt(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).ValidEDT != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).CorrEDT;
        }
        return float.NaN;
    }

    internal float GetCorr10(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).Valid10 != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).Corr10;
        }
        return float.NaN;
    }

    internal float GetCorr20(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).Valid20 != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).Corr20;
        }
        return float.NaN;
    }

    internal float GetCorr30(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).Valid30 != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).Corr30;
        }
        return float.NaN;
    }

    internal float GetCorrX(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).ValidX != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).CorrX;
        }
        return float.NaN;
    }

    internal float GetCorrXY(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).ValidXY != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).CorrXY;
        }
        return float.NaN;
    }

    internal int GetNinf(int pChannel, FilterId pFilterId)
    {
        if (this.GetRevTimeDef(pChannel, pFilterId).ValidN != 0)
        {
            return this.GetRevTimeDef(pChannel, pFilterId).Ninf;
        }
        return -1;
    }

    /// <summary>
    /// pLinePosition indexes directly into the slot's Xs array. An index outside that array throws
    /// IndexOutOfRangeException.
    /// </summary>
    internal int GetXsValue(short pLinePosition, short pChannel, FilterId pFilterId)
    {
        this.CalcIfNecessary(pChannel, pFilterId);
        return this.GetRevTimeDef(pChannel, pFilterId).Xs[pLinePosition];
    }

    internal float GetYsValue(short pLinePosition, short pChannel, FilterId pFilterId)
    {
        this.CalcIfNecessary(pChannel, pFilterId);
        return this.GetRevTimeDef(pChannel, pFilterId).Ys[pLinePosition];
    }

    internal int GetMethodValue(short pLinePosition, short pChannel, FilterId pFilterId)
    {
        this.CalcIfNecessary(pChannel, pFilterId);
        return this.GetRevTimeDef(pChannel, pFilterId).Method[pLinePosition];
    }

    /// <summary>
    /// Clears all cached results when the changed setting matches any of eight names that affect
    /// the calculation. Returns whether it did, so the caller can tell if a recalculation is
    /// pending.
    /// </summary>
    internal bool OnSettingChanged(string pPropertyName)
    {
        if ((pPropertyName == ResourceStrings.GetString(-782335717)) 
            || (pPropertyName == ResourceStrings.GetString(-782335486)) 
            || (pPropertyName == ResourceStrings.GetString(-782335469)) 
            || (pPropertyName == ResourceStrings.GetString(-782335454)) 
            || (pPropertyName == ResourceStrings.GetString(-782335316)) 
            || (pPropertyName == ResourceStrings.GetString(-782335283)) 
            || (pPropertyName == ResourceStrings.GetString(-782335254)) 
            || (pPropertyName == ResourceStrings.GetString(-782335680)))
        {
            this.ResetFlags();
            return true;
        }
        return false;
    }

    private void CalcIfNecessary(int pChannel, FilterId pFilterId)
    {
        // If the registration check fails, the WL slot is computed in place of the requested one.
        if (!IsRegistered(100))
        {
            pFilterId = FilterId.WL;
        }
        // A CalcFlag of 0 starts a calculation. This method does not set the flag itself.
        if (this.rtdef[pChannel, (int)pFilterId].CalcFlag == 0)
        {
            Error eResult = Error.E_OK;
            // Interval and start/end limits are copied from the current Settings into the slot
            // before each run. This is why a settings change needs ResetFlags to take effect.
            this.rtdef[pChannel, (int)pFilterId].DecayX = Settings.Instance().TxInterval;
            this.rtdef[pChannel, (int)pFilterId].XYStart = Settings.Instance().TxyStart;
            this.rtdef[pChannel, (int)pFilterId].XYEnd = Settings.Instance().TxyEnd;
            // A boolean setting selects CalcRT2 over CalcRT. Both write into the same slot.
            if (Settings.Instance().ReadSetting(ResourceStrings.GetString(-782305709), false))
            {
                eResult = (Error) RevTime.CalcRT2((short) pChannel, this._af, pFilterId, this.rtdef[pChannel, (int)pFilterId]);
            }
            else
            {
                eResult = (Error) RevTime.CalcRT((short) pChannel, this._af, pFilterId, this.rtdef[pChannel, (int)pFilterId]);
            }
            if (!this._lastErrorResult && (eResult != (Error)0))
            {
                this._lastErrorResult = true;
                ErrorHandler.HandleError(eResult);
            }
        }
    }

    private RevTimeDef GetRevTimeDef(int pChannel, FilterId pFilterId)
    {
        this.CalcIfNecessary(pChannel, pFilterId);
        return this.rtdef[pChannel, (int)pFilterId];
    }

    private void SetRevTimeDef(int pChannel, FilterId pFilterId, RevTimeDef pDef)
    {
        this.rtdef[pChannel, (int)pFilterId] = pDef;
    }

    /// <summary>
    /// Returns a cached positive result while less than ProtectionGuard.GetIntervalSeconds() has
    /// passed since the last check. Otherwise it checks again while holding the slocker section and
    /// records the outcome and time. A failed check sets the guard's verified state, after which
    /// GetVerified makes this method return false without checking again.
    /// </summary>
    private bool IsRegistered(short pWaitMilliSec)
    {
        bool flag = false;
        if (ProtectionGuard.GetVerified())
        {
            flag = false;
        }
        else
        {
            if (this._isRegistered)
            {
                TimeSpan span = DateTime.Now.Subtract(this.lastChecked);
                if (span.TotalSeconds < ProtectionGuard.GetIntervalSeconds())
                {
                    return true;
                }
            }
            slocker.Instance().Enter();
            if (ProtectionGuard.ValidateRegistration(false))
            {
                flag = ProtectionGuard.IsStateActive();
            }
            else if (ProtectionGuard.ActivateLicense())
            {
                flag = ProtectionGuard.IsActivated();
            }
            slocker.Instance().Exit();
            if (!flag)
            {
                ProtectionGuard.SetVerifiedState(true);
            }
            this._isRegistered = flag;
            this.lastChecked = DateTime.Now;
        }
        return flag;
    }

    /// <summary>
    /// Builds a fresh grid with every slot initialized, which also discards any earlier results.
    /// </summary>
    private void ReInit()
    {
        this.rtdef = new RevTimeDef[this._af.Channels, 0x31];
        for (short i = 0; i < this._af.Channels; i = (short) (i + 1))
        {
            for (int j = 0; j < 0x31; j++)
            {
                this.rtdef[i, j] = new RevTimeDef();
                this.rtdef[i, j].Initialize();
            }
        }
    }
}
