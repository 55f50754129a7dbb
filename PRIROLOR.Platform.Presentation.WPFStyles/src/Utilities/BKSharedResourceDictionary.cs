/*
 * Shares resource dictionaries by source URI so that each XAML source is loaded once while a
 * loaded instance stays alive. A static map holds weak references. Setting Source either merges
 * the live cached instance or loads the URI and registers this instance. ClearCache empties the
 * map and flags surviving instances and their nested shared dictionaries as dead, which only makes
 * the indexer trace on later reads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace PRIROLOR.Platform.Presentation.WPFStyles.Utilities
{
    public class BKSharedResourceDictionary : ResourceDictionary
    {
        private static Dictionary<Uri, WeakReference> m_sharedDictionaries = new Dictionary<Uri, WeakReference>();

        private Uri _sourceUri;
        private bool m_isDead;

        public new object this[object key]
        {
            get
            {
                if (m_isDead)
                {
                    Trace.WriteLine(string.Format("Rc is dead. {0}", _sourceUri));
                }
                return base[key];
            }
            set
            {
                base[key] = value;
            }
        }

        public new Uri Source
        {
            get
            {
                // The getter returns this field, so it reports the URI even when the content came
                // from the cache and base.Source was never set.
                return _sourceUri;
            }
            set
            {
                _sourceUri = value;
                ResourceDictionary cachedDictionary = GetResourceDictionaryFromCache(value);
                if (cachedDictionary == null)
                {
                    // If the key is present at this point, its target was collected, so the stale
                    // entry is dropped before reloading.
                    m_sharedDictionaries.Remove(value);
                    try
                    {
                        base.Source = value;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.Message);
                    }
                    // Loading errors are only traced, and this instance is registered either way.
                    // The check keeps Add from throwing when the key is already present.
                    if (!m_sharedDictionaries.ContainsKey(value))
                    {
                        m_sharedDictionaries.Add(value, new WeakReference(this));
                    }
                }
                else
                {
                    MergedDictionaries.Add(cachedDictionary);
                }
            }
        }

        public static void ClearCache()
        {
            foreach (Uri key in m_sharedDictionaries.Keys)
            {
                MarkAsDead(m_sharedDictionaries[key].Target as BKSharedResourceDictionary);
            }
            m_sharedDictionaries.Clear();
        }

        private ResourceDictionary GetResourceDictionaryFromCache(Uri key)
        {
            if (m_sharedDictionaries.ContainsKey(key))
            {
                return m_sharedDictionaries[key].Target as ResourceDictionary;
            }
            return null;
        }

        private static void MarkAsDead(BKSharedResourceDictionary rc)
        {
            if (rc != null)
            {
                foreach (BKSharedResourceDictionary merged in rc.MergedDictionaries.OfType<BKSharedResourceDictionary>())
                {
                    MarkAsDead(merged);
                }
                rc.m_isDead = true;
            }
        }

        public BKSharedResourceDictionary()
        {
        }
    }
}
