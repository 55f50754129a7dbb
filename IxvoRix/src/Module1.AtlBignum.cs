internal partial class Module1
{
    internal static unsafe long GetTime(long* _Time)
    {
        return _time64(_Time);
    }

    /// <summary>
    /// Runs the destructor first, then releases the memory only when bit 0 of flags is set. With
    /// flags 0 the object is only torn down, which suits storage the caller owns. The same pointer
    /// is returned either way.
    /// </summary>
    internal static unsafe void* DeleteTriggerFilter(IxvoRix.TriggerFilter* filter, uint flags)
    {
        TriggerFilterDestruct(filter);
        if ((flags & 1U) != 0U)
            delete(filter);
        return filter;
    }

    /// <summary>
    /// Allocates nothing: it hands back _Where so an object can be built in storage the caller
    /// already holds.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where, en.__clr_placement_new_t placement)
    {
        return _Where;
    }

    /// <summary>
    /// Maps a Win32 error code to an HRESULT. Values that are zero or negative when read as int
    /// pass through unchanged. Any other value keeps its low 16 bits and has 0x80070000 OR'd in, so
    /// 5 becomes 0x80070005 (-2147024891).
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint result;

        if ((int)x <= 0)
            result = x;
        else
            result = (uint)(((int)x & 65535) | -2147024896);
        return (int)result;
    }

    internal static unsafe void FreeMemory(void* p)
    {
        free((void*)p);
    }

    internal static uint GetDefaultValue()
    {
        return 3U;
    }

    /// <summary>
    /// Stores hr in the first int of the exception object and returns the same pointer, so it can
    /// be used in place.
    /// </summary>
    internal static unsafe ATL.CAtlException* InitAtlException(ATL.CAtlException* exception, int hr)
    {
        *(int*)exception = hr;
        return (ATL.CAtlException*)exception;
    }

    internal static unsafe void ConstructCriticalSection(ATL.CComCriticalSection* section)
    {
    }

    /// <summary>
    /// Returns 0 when cos reports success. When cos returns 0, the thread's last error goes through
    /// the same mapping as HRESULT_FROM_WIN32 and that result is returned.
    /// </summary>
    internal static unsafe int InitCriticalSection(ATL.CComCriticalSection* section)
    {
        uint error;
        int result = 0;
        if (cos((_RTL_CRITICAL_SECTION*)section, 0U, 0U) == 0)
        {
            error = GetLastError();
            uint hresult;
            if ((int)error <= 0)
                hresult = error;
            else
                hresult = (uint)(((int)error & 65535) | -2147024896);
            result = (int)hresult;
        }
        return result;
    }

    internal static unsafe int TermCriticalSection(ATL.CComCriticalSection* section)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
        return 0;
    }

    /// <summary>
    /// Reads the pointer-sized field at byte offset 4 of the module object.
    /// </summary>
    internal static unsafe HINSTANCE__* GetModuleInstance(ATL.CAtlBaseModule* module)
    {
        return *(HINSTANCE__**)(((byte*)module) + 4);
    }

    /// <summary>
    /// Copy constructor: duplicates the source string with CopyBstr. The copy is stored before the
    /// check, so the field already holds null when brh is called for a failed copy of a non-null
    /// source. A null source gives a null field without error.
    /// </summary>
    internal static unsafe ATL.CComBSTR* ConstructComBstr(ATL.CComBSTR* bstr, ATL.CComBSTR* src)
    {
        char* copy = CopyBstr(src);

        *(char**)bstr = copy;
        if (*(char**)src != null && copy == null)
            brh(-2147024882);
        return bstr;
    }

    internal static unsafe char* GetBstr(ATL.CComBSTR* bstr)
    {
        return *(char**)bstr;
    }

    /// <summary>
    /// Null maps to null without allocating. Otherwise the copy is sized by byte length, so
    /// embedded nulls and odd byte counts carry over exactly.
    /// </summary>
    internal static unsafe char* CopyBstr(ATL.CComBSTR* bstr)
    {
        char* value = *(char**)bstr;

        if (value == null)
            return (char*)null;
        return (char*)SysAllocStringByteLen((sbyte*)value, SysStringByteLen(value));
    }

    internal static unsafe bool IsBstrNull(ATL.CComBSTR* bstr)
    {
        return *(char**)bstr == null;
    }

    /// <summary>
    /// A null source leaves the field null. If the conversion fails, brh is called, and if control
    /// comes back the field is reset to null before returning.
    /// </summary>
    internal static unsafe ATL.CComBSTR* ConstructComBstr(ATL.CComBSTR* bstr, sbyte* pSrc)
    {
        if (pSrc != null)
        {
            char* converted = A2WBSTR(pSrc, -1);

            *(char**)bstr = converted;
            if (converted != null)
                return bstr;
            brh(-2147024882);
        }
        *(char**)bstr = null;
        return bstr;
    }

    internal static unsafe void FreeComBstr(ATL.CComBSTR* bstr)
    {
        SysFreeString(*(char**)bstr);
    }

    /// <summary>
    /// The type word is set to 0 (VT_EMPTY) before VariantCopy, which clears its destination first
    /// and so needs a valid, empty variant to start from. On failure the variant is left holding
    /// the error as type 10 (VT_ERROR), with hr at byte offset 8, and brh is then called with hr.
    /// </summary>
    internal static unsafe ATL.CComVariant* ConstructComVariant(ATL.CComVariant* variant, ATL.CComVariant* varSrc)
    {
        int hr;

        *(ushort*)variant = (ushort)0;
        hr = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc);
        if (hr < 0)
        {
            *(ushort*)variant = (ushort)10;
            *(int*)(((byte*)variant) + 8) = hr;
            brh(hr);
        }
        return variant;
    }

    internal static unsafe int CopyVariant(ATL.CComVariant* variant, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)variant, pSrc);
    }

    /// <summary>
    /// Unlike the constructor, this does not reset the type first. The destination must already
    /// hold a valid variant, whose old contents VariantCopy releases before copying.
    /// </summary>
    internal static unsafe void InternalCopyVariant(ATL.CComVariant* variant, tagVARIANT* pSrc)
    {
        int hr;

        hr = VariantCopy((tagVARIANT*)variant, pSrc);
        if (hr < 0)
        {
            *(ushort*)variant = (ushort)10;
            *(int*)(((byte*)variant) + 8) = hr;
            brh(hr);
        }
    }

    /// <summary>
    /// Move construction: the handle is taken from h and h is set to null, so only one object owns
    /// it afterwards.
    /// </summary>
    internal static unsafe ATL.CHandle* ConstructHandle(ATL.CHandle* handle, ATL.CHandle* h)
    {
        void* value;

        value = *(void**)h;
        *(void**)h = null;
        *(void**)handle = value;
        return handle;
    }

    /// <summary>
    /// Overwrites the stored handle without closing the previous one; the caller owns whatever was
    /// there before.
    /// </summary>
    internal static unsafe void AttachHandle(ATL.CHandle* handle, void* h)
    {
        *(void**)handle = h;
    }

    /// <summary>
    /// Gives up ownership: returns the handle and leaves null behind, so nothing else will close it
    /// through this object.
    /// </summary>
    internal static unsafe void* DetachHandle(ATL.CHandle* handle)
    {
        void* value = *(void**)handle;

        *(void**)handle = null;
        return value;
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ConstructReleaseManagedClassFactories(ATL.CAtlReleaseManagedClassFactories* factories)
    {
        return factories;
    }

    /// <summary>
    /// Registers btt to run at process exit through _atexit_m.
    /// </summary>
    internal static unsafe void RegisterReleaseAtExit()
    {
        _atexit_m((delegate*<void>)&btt);
    }

    /// <summary>
    /// Moves all three fields from key into regKey: the key handle at offset 0, the int at offset 4
    /// and the transaction manager pointer at offset 8. The source is zeroed so only the new object
    /// owns the handle.
    /// </summary>
    internal static unsafe ATL.CRegKey* ConstructRegKey(ATL.CRegKey* regKey, ATL.CRegKey* key)
    {
        HKEY__* hKey;
        ATL.CAtlTransactionManager* transactionManager;
        uint samWow64;

        samWow64 = *(uint*)(((byte*)key) + 4);
        transactionManager = *(ATL.CAtlTransactionManager**)(((byte*)key) + 8);
        hKey = *(HKEY__**)key;
        *(HKEY__**)key = null;
        *(int*)(((byte*)key) + 4) = 0;
        *(ATL.CAtlTransactionManager**)(((byte*)key) + 8) = null;
        *(HKEY__**)regKey = hKey;
        *(int*)(((byte*)regKey) + 4) = (int)samWow64;
        *(ATL.CAtlTransactionManager**)(((byte*)regKey) + 8) = transactionManager;
        return regKey;
    }

    /// <summary>
    /// Returns the key handle and clears all three fields, so the caller becomes responsible for
    /// closing the handle.
    /// </summary>
    internal static unsafe HKEY__* DetachRegKey(ATL.CRegKey* regKey)
    {
        HKEY__* hKey;

        hKey = *(HKEY__**)regKey;
        *(HKEY__**)regKey = null;
        *(int*)(((byte*)regKey) + 4) = 0;
        *(int*)(((byte*)regKey) + 8) = 0;
        return hKey;
    }

    /// <summary>
    /// Replaces the handle without closing any previous one and clears the fields at offsets 4 and
    /// 8.
    /// </summary>
    internal static unsafe void AttachRegKey(ATL.CRegKey* regKey, HKEY__* hKey)
    {
        *(HKEY__**)regKey = hKey;
        *(int*)(((byte*)regKey) + 4) = 0;
        *(int*)(((byte*)regKey) + 8) = 0;
    }

    /// <summary>
    /// Rejects a null pointer or a structure whose first int is not 44, returning the same error
    /// code for both. Otherwise it zeroes the int at offset 28 and returns the result of
    /// initializing the critical section at offset 4.
    /// </summary>
    internal static unsafe int InitWinModule(ATL._ATL_WIN_MODULE70* pWinModule)
    {
        if ((nint)pWinModule == 0)
            return -2147024809;
        if (*(int*)pWinModule != 44)
            return -2147024809;
        *(int*)((byte*)pWinModule + 28) = 0;
        return InitCriticalSection((ATL.CComCriticalSection*)((byte*)pWinModule + 4));
    }

    /// <summary>
    /// Non-negative values, success codes included, return quietly; any negative HRESULT goes to
    /// _com_issue_error.
    /// </summary>
    internal static void CheckError(int hr)
    {
        if ((long)hr >= 0L)
            return;
        _com_issue_error(hr);
    }

    /// <summary>
    /// Allocates a 12-byte data block with the string pointer from coy(s) at offset 0, zero at
    /// offset 4 and a count of 1 at offset 8. If coy throws, the finally block frees the block so
    /// it does not leak. A failed allocation stores null and then raises an error through
    /// _com_issue_error.
    /// </summary>
    internal static unsafe _bstr_t* ConstructBstrT(_bstr_t* bstr, sbyte* s)
    {
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12U);
        bool constructed = false;
        _bstr_t.Data_t* result;
        try
        {
            if (data != null)
            {
                *(int*)(((byte*)data) + 4) = 0;
                *(int*)(((byte*)data) + 8) = 1;
                *(char**)data = coy(s);
                result = data;
            }
            else
                result = (_bstr_t.Data_t*)null;
            // Set only after the block is fully filled in; the finally block uses it to tell a
            // normal exit from an exception.
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete((_bstr_t.Data_t*)data, 12U);
        }
        *(_bstr_t.Data_t**)bstr = result;
        if (result == null)
            _com_issue_error(-2147024882);
        return bstr;
    }

    /// <summary>
    /// Passes the data block to buh and then nulls the pointer, so a repeated call does nothing.
    /// </summary>
    internal static unsafe void DestroyBstrT(_bstr_t* bstr)
    {
        _bstr_t.Data_t* data = *(_bstr_t.Data_t**)bstr;

        if (data != null)
        {
            buh(data);
            *(_bstr_t.Data_t**)bstr = null;
        }
    }

    /// <summary>
    /// Same steps as DestroyBstrT: buh on the block, then the pointer is nulled.
    /// </summary>
    internal static unsafe void FreeBstrT(_bstr_t* bstr)
    {
        _bstr_t.Data_t* data = *(_bstr_t.Data_t**)bstr;

        if (data != null)
        {
            buh(data);
            *(_bstr_t.Data_t**)bstr = null;
        }
    }

    /// <summary>
    /// Fills an existing block the same way ConstructBstrT does, without allocating: string from
    /// coy(s), zero at offset 4, count 1 at offset 8.
    /// </summary>
    internal static unsafe _bstr_t.Data_t* ConstructBstrData(_bstr_t.Data_t* data, sbyte* s)
    {
        *(int*)(((byte*)data) + 4) = 0;
        *(int*)(((byte*)data) + 8) = 1;
        *(char**)data = coy(s);
        return data;
    }

    internal static unsafe char** GetBstrDataString(_bstr_t.Data_t* data)
    {
        return (char**)data;
    }

    internal static unsafe void* AllocateBstrData(uint sz)
    {
        return @new(sz);
    }

    internal static unsafe void DestroyBstrData(_bstr_t.Data_t* data)
    {
        FreeBstrData((_bstr_t.Data_t*)data);
    }

    /// <summary>
    /// Frees the wide string at offset 0 with SysFreeString and the narrow buffer at offset 4 with
    /// deleteArray. Each pointer is nulled afterwards, so calling this twice is harmless. Either
    /// pointer may already be null.
    /// </summary>
    internal static unsafe void FreeBstrData(_bstr_t.Data_t* data)
    {
        sbyte* narrowString;
        char* wideString = *(char**)data;

        if (wideString != null)
        {
            SysFreeString(wideString);
            *(char**)data = null;
        }
        narrowString = *(sbyte**)(((byte*)data) + 4);
        if (narrowString != null)
        {
            deleteArray(narrowString);
            *(sbyte**)(((byte*)data) + 4) = null;
        }
    }

    /// <summary>
    /// VariantInit gives the destination a valid empty state before VariantCopy. A failed copy
    /// raises through _com_issue_error.
    /// </summary>
    internal static unsafe _variant_t* ConstructVariantT(_variant_t* variant, _variant_t* varSrc)
    {
        int hr;

        VariantInit((tagVARIANT*)variant);
        hr = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc);
        if (hr < 0)
            _com_issue_error(hr);
        return variant;
    }

    /// <summary>
    /// Frees both strings, then releases the 12-byte block itself only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DeleteBstrData(_bstr_t.Data_t* data, uint flags)
    {
        FreeBstrData((_bstr_t.Data_t*)data);
        if ((flags & 1U) != 0U)
            delete((_bstr_t.Data_t*)data, 12U);
        return (void*)data;
    }

    /// <summary>
    /// Tests only whether the first int of the holder is nonzero; nullValue is not read.
    /// </summary>
    internal static unsafe bool HasLicManager(kr* pointer, void* nullValue)
    {
        int result;

        if (*(int*)pointer == 0)
            result = 0;
        else
            result = 1;
        return (result != 0);
    }

    /// <summary>
    /// Returns the stored pointer when it is non-null. Otherwise it raises through _com_issue_error
    /// and returns null only if that call comes back.
    /// </summary>
    internal static unsafe FlexLM.ILicManager* GetLicManager(kr* pointer)
    {
        FlexLM.ILicManager* manager = *(FlexLM.ILicManager**)pointer;

        if (manager != null)
            return manager;
        _com_issue_error(-2147467261);
        return (FlexLM.ILicManager*)null;
    }

    internal static unsafe kr* InitLicManagerPointer(kr* pointer, void* nullValue)
    {
        *(int*)pointer = 0;
        return pointer;
    }

    /// <summary>
    /// Checks the index against the size held at byte offset 4: 0 &lt;= nIndex &lt; size. An index
    /// outside that range goes to brh with an error code. The element pointer is the data pointer
    /// at offset 0 plus nIndex words.
    /// </summary>
    internal static unsafe ushort* GetArrayElement(ATL.lj* array, int nIndex)
    {
        if (nIndex >= 0 && nIndex < (int)(*(int*)(((byte*)array) + 4)))
            return *(ushort**)array + nIndex;
        brh(-2147483637);
        return (ushort*)null;
    }

    /// <summary>
    /// Frees the element buffer if there is one and resets both the size (offset 4) and the int at
    /// offset 8. Afterwards the array is empty and GetArrayElement rejects every index.
    /// </summary>
    internal static unsafe void ClearArray(ATL.lj* array)
    {
        ushort* data = *(ushort**)array;

        if (data != null)
        {
            free((void*)data);
            *(ushort**)array = null;
        }
        *(int*)(((byte*)array) + 4) = 0;
        *(int*)(((byte*)array) + 8) = 0;
    }

    internal static unsafe int GetArraySize(ATL.lj* array)
    {
        return *(int*)(((byte*)array) + 4);
    }

    /// <summary>
    /// Zeroes the data pointer, the size and the int at offset 8.
    /// </summary>
    internal static unsafe ATL.lj* ConstructArray(ATL.lj* array)
    {
        *(int*)array = 0;
        *(int*)(((byte*)array) + 4) = 0;
        *(int*)(((byte*)array) + 8) = 0;
        return array;
    }

    internal static unsafe ATL._ATL_SAFE_ALLOCA_IMPL.ls* ConstructSafeAllocManager(ATL._ATL_SAFE_ALLOCA_IMPL.ls* manager)
    {
        *(int*)manager = 0;
        return manager;
    }

    /// <summary>
    /// This overload and each one after it return the object unchanged and ignore the category
    /// name.
    /// </summary>
    internal static unsafe ATL.lu* ConstructTraceCategory(ATL.lu* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.lw* ConstructTraceCategory(ATL.lw* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.ly* ConstructTraceCategory(ATL.ly* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.ma* ConstructTraceCategory(ATL.ma* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mc* ConstructTraceCategory(ATL.mc* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.me* ConstructTraceCategory(ATL.me* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mh* ConstructTraceCategory(ATL.mh* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mj* ConstructTraceCategory(ATL.mj* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.ml* ConstructTraceCategory(ATL.ml* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mn* ConstructTraceCategory(ATL.mn* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mp* ConstructTraceCategory(ATL.mp* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mr* ConstructTraceCategory(ATL.mr* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mt* ConstructTraceCategory(ATL.mt* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mv* ConstructTraceCategory(ATL.mv* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mx* ConstructTraceCategory(ATL.mx* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.mz* ConstructTraceCategory(ATL.mz* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.nb* ConstructTraceCategory(ATL.nb* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.ne* ConstructTraceCategory(ATL.ne* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.ng* ConstructTraceCategory(ATL.ng* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.ni* ConstructTraceCategory(ATL.ni* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.nk* ConstructTraceCategory(ATL.nk* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.nm* ConstructTraceCategory(ATL.nm* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe ATL.no* ConstructTraceCategory(ATL.no* category, sbyte* pszCategoryName)
    {
        return category;
    }

    internal static unsafe void DestroyArray(ATL.lj* array)
    {
        ClearArray(array);
    }

    /// <summary>
    /// Adds y into x in place across n 16-bit words, lowest word first. The carry moves upward, and
    /// a carry out of the top word is dropped, so the result wraps modulo 2^(16n). For example,
    /// with n = 1, 0xFFFF + 0x0001 leaves 0x0000.
    /// </summary>
    internal static unsafe void h_add(int n, ushort* x, ushort* y)
    {
        ushort* word;
        uint carry = 0U;

        if (0 < n)
        {
            word = x;
            long remaining;
            // The byte distance between the two arrays lets one walking pointer reach the matching
            // word of y.
            long offset = (byte*)y - (byte*)x;
            remaining = n;
            do
            {
                carry = (uint)((int)*(ushort*)((byte*)word + offset) + (int)*word + (int)carry);
                *word = (ushort)carry;
                carry = carry >> 16;
                word += 1;
                remaining -= 1;
            } while (remaining > 0);
        }
    }

    /// <summary>
    /// Subtracts y from x in place, lowest word first. The difference is computed in 32 bits: a
    /// negative result wraps and sets the high half. For example, 0x0000 - 0x0001 gives 0xFFFFFFFF,
    /// so 0xFFFF is stored and a borrow of 1 goes to the next word. A borrow out of the top word is
    /// dropped.
    /// </summary>
    internal static unsafe void h_sub(int n, ushort* x, ushort* y)
    {
        ushort* word;
        uint borrow = 0U;

        if (0 < n)
        {
            word = x;
            long remaining;
            long offset = (byte*)y - (byte*)x;
            remaining = n;
            do
            {
                borrow = (uint)*word - (uint)*(ushort*)((byte*)word + offset) - borrow;
                *word = (ushort)borrow;
                int nextBorrow;
                if ((borrow & 4294901760U) == 0U)
                    nextBorrow = 0;
                else
                    nextBorrow = 1;
                borrow = (uint)nextBorrow;
                word += 1;
                remaining -= 1;
            } while (remaining > 0);
        }
    }

    /// <summary>
    /// Schoolbook multiply of two n-word values into w, which needs 2n words. Each pass for row r
    /// adds x[c] * y[r] into w[r + c], carrying upward. The pass then assigns its final carry to
    /// w[n + r], a slot no earlier pass has written. Only w[0..n-1] are read before being written,
    /// so they must be zero for w to hold exactly x * y.
    /// </summary>
    internal static unsafe void h_mul(int n, ushort* x, ushort* y, ushort* w)
    {
        int column;
        ushort* product;
        ushort* row;
        int rowIndex = 0;
        if (0 < n)
        {
            row = w;
            uint carry;
            uint sum;
            ushort* multiplier;
            long offset = (byte*)y - (byte*)w;
            do
            {
                carry = 0U;
                column = 0;
                multiplier = (ushort*)((byte*)row + offset);
                product = row;
                do
                {
                    // The worst case is 0xFFFF + 0xFFFF + 0xFFFF * 0xFFFF = 0xFFFFFFFF, so the sum
                    // always fits in a uint.
                    sum = (uint)*product + (carry + (uint)x[column] * (uint)*multiplier);
                    *product = (ushort)sum;
                    carry = sum >> 16;
                    column = column + 1;
                    product += 1;
                } while (column < n);
                w[column + rowIndex] = (ushort)carry;
                rowIndex = rowIndex + 1;
                row += 1;
            } while (rowIndex < n);
        }
    }

    /// <summary>
    /// Copies n words from y into x, lowest word first.
    /// </summary>
    internal static unsafe void h_assign(int n, ushort* x, ushort* y)
    {
        ushort* word;

        if (0 < n)
        {
            word = x;
            long remaining;
            long offset = (byte*)y - (byte*)x;
            remaining = n;
            do
            {
                *word = *(ushort*)((byte*)word + offset);
                word += 1;
                remaining -= 1;
            } while (remaining > 0);
        }
    }

    /// <summary>
    /// Shifts the n-word value left by one bit. Each word's top bit becomes the next word's bottom
    /// bit, and the top bit of the highest word is lost.
    /// </summary>
    internal static unsafe void h_mul2(int n, ushort* x)
    {
        int index;
        ushort value;
        ushort carry = 0;

        index = 0;
        if (0 < n)
        {
            do
            {
                value = x[index];
                ushort highBit = (ushort)((uint)value & 32768U);
                x[index] = (ushort)((uint)value << 1 | carry);
                carry = (ushort)(highBit >> 15);
                index = index + 1;
            } while (index < n);
        }
    }

    /// <summary>
    /// Shifts right by one bit, working down from the highest word. Each word's low bit moves into
    /// bit 15 of the word below, and bit 0 of the lowest word is lost.
    /// </summary>
    internal static unsafe void h_div2(int n, ushort* x)
    {
        int index;
        ushort value;
        ushort carry = 0;

        index = n - 1;
        if (index >= 0)
        {
            do
            {
                value = x[index];
                ushort lowBit = (ushort)((uint)value & 1U);
                x[index] = (ushort)((uint)value >> 1 | carry);
                carry = (ushort)((uint)lowBit << 15);
                index = index - 1;
            } while (index >= 0);
        }
    }

    /// <summary>
    /// Adds 1 and stops at the first word that does not wrap to zero. When every word is 0xFFFF,
    /// all of them become zero.
    /// </summary>
    internal static unsafe void h_incr(int n, ushort* x)
    {
        int index = 0;
        if (0 < n)
        {
            do
            {
                ushort value = (ushort)((int)x[index] + 1);
                x[index] = value;
                if (value != 0)
                    break;
                index = index + 1;
            } while (index < n);
        }
    }

    /// <summary>
    /// Subtracts 1 by adding 0xFFFF to each word. A word reads 0xFFFF afterwards only if it was 0,
    /// which means a borrow is still owed, so the loop goes on to the next word. Zero wraps to all
    /// 0xFFFF words.
    /// </summary>
    internal static unsafe void h_decr(int n, ushort* x)
    {
        int index = 0;
        if (0 < n)
        {
            do
            {
                ushort value = (ushort)((int)x[index] + 65535);
                x[index] = value;
                if (value != 65535)
                    break;
                index = index + 1;
            } while (index < n);
        }
    }

    /// <summary>
    /// Returns 1 when all n words match. For n of zero or less it returns 1 without comparing
    /// anything.
    /// </summary>
    internal static unsafe int h_eq(int n, ushort* x, ushort* y)
    {
        ushort* yWord;
        int index = 0;

        if (0 < n)
        {
            yWord = y;
            long offset = (byte*)x - (byte*)y;
            do
            {
                if ((int)*(ushort*)((byte*)yWord + offset) != (int)*yWord)
                    return 0;
                index = index + 1;
                yWord += 1;
            } while (index < n);
        }
        return 1;
    }

    internal static unsafe int h_ne(int n, ushort* x, ushort* y)
    {
        return h_eq(n, x, y) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Compares from the highest word down, and the first differing word decides. Equal values, or
    /// n of zero or less, give 0.
    /// </summary>
    internal static unsafe int h_gt(int n, ushort* x, ushort* y)
    {
        int index;
        ushort* yWord;
        ushort yValue;
        ushort xValue;

        index = n - 1;
        if (index >= 0)
        {
            yWord = y + index;
            long offset = (byte*)x - (byte*)y;
            do
            {
                xValue = *(ushort*)((byte*)yWord + offset);
                yValue = *yWord;
                if ((int)xValue > (int)yValue)
                    return 1;
                if ((int)xValue < (int)yValue)
                    return 0;
                index = index - 1;
                yWord -= 1;
            } while (index >= 0);
        }
        return 0;
    }

    /// <summary>
    /// Calls h_gt and then h_eq, so greater-or-equal takes up to two passes over the words.
    /// </summary>
    internal static unsafe int h_ge(int n, ushort* x, ushort* y)
    {
        int result;
        if (h_gt(n, x, y) == 0 && h_eq(n, x, y) == 0)
            result = 0;
        else
            result = 1;
        return result;
    }

    /// <summary>
    /// Mirror of h_gt: the first differing word from the top decides, and equal values give 0.
    /// </summary>
    internal static unsafe int h_lt(int n, ushort* x, ushort* y)
    {
        int index;
        ushort* yWord;
        ushort yValue;
        ushort xValue;

        index = n - 1;
        if (index >= 0)
        {
            yWord = y + index;
            long offset = (byte*)x - (byte*)y;
            do
            {
                xValue = *(ushort*)((byte*)yWord + offset);
                yValue = *yWord;
                if ((int)xValue < (int)yValue)
                    return 1;
                if ((int)xValue > (int)yValue)
                    return 0;
                index = index - 1;
                yWord -= 1;
            } while (index >= 0);
        }
        return 0;
    }

    internal static unsafe int h_le(int n, ushort* x, ushort* y)
    {
        int result;
        if (h_lt(n, x, y) == 0 && h_eq(n, x, y) == 0)
            result = 0;
        else
            result = 1;
        return result;
    }

    /// <summary>
    /// One step of a multiplicative generator with multiplier 16807 and modulus 2147483647 (2^31 -
    /// 1). The state lives in the shared field azz, so every caller advances the same sequence. A
    /// state of 0 gives next = 0, which becomes 2147483647.
    /// </summary>
    internal static int RandomNext()
    {
        int result;
        int next;

        // Takes seed * 16807 and subtracts (seed / 127773) multiples of the modulus. The integer
        // arithmetic is unchecked, so the intermediate product may wrap.
        next = azz * 16807 - azz / 127773 * 2147483647;
        if (next > 0)
            result = next;
        else
            result = next + 2147483647;
        // The result becomes the new state and is also the value returned.
        return azz = result;
    }

    /// <summary>
    /// Sets the shared generator state directly; any int is accepted, including zero or negatives.
    /// </summary>
    internal static void RandomSeed(int u)
    {
        azz = u;
    }

    /// <summary>
    /// Writes the four 16-bit words as hex from the highest word down, four uppercase digits each,
    /// with a space between groups, followed by a terminating zero byte. That is 4*4 + 3 + 1 = 20
    /// bytes, so pS must hold at least 20. For example, words {0x0001, 0x0000, 0xBEEF, 0x1234} (low
    /// word first) produce "1234 BEEF 0000 0001".
    /// </summary>
    internal static unsafe void BignumToString(Bignum* number, sbyte* pS)
    {
        ushort* words = (ushort*)number;
        ushort highDigit;
        ushort secondDigit;
        ushort thirdDigit;
        ushort lowDigit;
        int highChar;
        int secondChar;
        int thirdChar;
        int lowChar;
        sbyte* output;
        int index;

        *(sbyte*)pS = (sbyte)0;
        output = pS;
        index = 3;
        do {
            // Bits 12 to 15 of the word. Digits 0 to 9 map to ASCII 48 to 57, and 10 to 15 map to
            // 65 to 70 by adding 55, so 11 gives 'B'.
            highDigit = (ushort)((uint)words[index] >> 12);
            if(highDigit < 10) {
                highChar = highDigit + 48;
            } else {
                highChar = highDigit + 55;
            }
            *(sbyte*)output = (sbyte)highChar;
            output = output + 1;
            // Reads the word's second byte, which holds bits 8 to 15 on a little-endian layout;
            // masking with 15 keeps bits 8 to 11.
            secondDigit = (ushort)(*((byte*)(words + index) + 1) & 15);
            if(secondDigit < 10) {
                secondChar = secondDigit + 48;
            } else {
                secondChar = secondDigit + 55;
            }
            *(sbyte*)output = (sbyte)secondChar;
            output = output + 1;
            thirdDigit = (ushort)((uint)(ushort)(words[index] & 240) >> 4);
            if(thirdDigit < 10) {
                thirdChar = thirdDigit + 48;
            } else {
                thirdChar = thirdDigit + 55;
            }
            *(sbyte*)output = (sbyte)thirdChar;
            output = output + 1;
            lowDigit = (ushort)(words[index] & 15U);
            if(lowDigit < 10) {
                lowChar = lowDigit + 48;
            } else {
                lowChar = lowDigit + 55;
            }
            *(sbyte*)output = (sbyte)lowChar;
            output = output + 1;
            // No space goes after the lowest word, so the last group is followed directly by the
            // terminator.
            if(index > 0) {
                *(sbyte*)output = (sbyte)32;
                output = output + 1;
            }
            index = index - 1;
        } while (index >= 0);
        *(sbyte*)output = (sbyte)0;
    }

    /// <summary>
    /// Copies four words from pWord into the Bignum; BignumGetWords does the reverse.
    /// </summary>
    internal static unsafe void BignumSetWords(Bignum* number, ushort* pWord)
    {
        *(ushort*)number = *(ushort*)pWord;
        *(ushort*)((long)number + 2L) = *(ushort*)((byte*)pWord + 2);
        *(ushort*)((long)number + 4L) = *(ushort*)((byte*)pWord + 4);
        *(ushort*)((long)number + 6L) = *(ushort*)((byte*)pWord + 6);
    }

    internal static unsafe void BignumGetWords(Bignum* number, ushort* pWord)
    {
        *(ushort*)pWord = *(ushort*)number;
        *(ushort*)((byte*)pWord + 2) = *(ushort*)((long)number + 2L);
        *(ushort*)((byte*)pWord + 4) = *(ushort*)((long)number + 4L);
        *(ushort*)((byte*)pWord + 6) = *(ushort*)((long)number + 6L);
    }

    /// <summary>
    /// Fills all four words from RandomNext, keeping only the low 16 bits of each result and
    /// advancing the shared generator four times.
    /// </summary>
    internal static unsafe void BignumRandomize(Bignum* number)
    {
        int index = 0;
        do {
          ((ushort*)number)[index] = (ushort)RandomNext();
          index = index + 1;
        } while(index < 4);
    }

    /// <summary>
    /// Randomizes the value and then reduces it with h_mod against v.
    /// </summary>
    internal static unsafe void BignumRandom(Bignum* number, Bignum* v)
    {
        BignumRandomize(number);
        BignumModulo(number, v);
    }

    /// <summary>
    /// True only when the lowest word equals v and words 1 to 3 are all zero; the value is compared
    /// as a whole number, not only by its low word.
    /// </summary>
    internal static unsafe int BignumEquals(Bignum* number, ushort v)
    {
        if((ushort)*(ushort*)number != v) {
            return 0;
        }
        int index = 1;
        do {
          if(((ushort*)number)[index] != 0) {
            return 0;
          }
          index = index + 1;
        } while(index < 4);
        return 1;
    }

    /// <summary>
    /// Exact negation of the single-word BignumEquals.
    /// </summary>
    internal static unsafe int BignumNotEquals(Bignum* number, ushort v)
    {
        if((ushort)*(ushort*)number != v) {
            return 1;
        }
        int index = 1;
        do {
          if(((ushort*)number)[index] != 0) {
            return 1;
          }
          index = index + 1;
        } while(index < 4);
        return 0;
    }

    /// <summary>
    /// The Bignum comparisons below all treat the value as four words and use the h_ helpers with n
    /// = 4.
    /// </summary>
    internal static unsafe int BignumEquals(Bignum* number, Bignum* v)
    {
        return h_eq(4, (ushort*)number, (ushort*)v);
    }

    internal static unsafe int BignumNotEquals(Bignum* number, Bignum* v)
    {
        return h_ne(4, (ushort*)number, (ushort*)v);
    }

    internal static unsafe int BignumLess(Bignum* number, Bignum* v)
    {
        return h_lt(4, (ushort*)number, (ushort*)v);
    }

    internal static unsafe int BignumLessOrEqual(Bignum* number, Bignum* v)
    {
        return h_le(4, (ushort*)number, (ushort*)v);
    }

    internal static unsafe int BignumGreater(Bignum* number, Bignum* v)
    {
        return h_gt(4, (ushort*)number, (ushort*)v);
    }

    internal static unsafe int BignumGreaterOrEqual(Bignum* number, Bignum* v)
    {
        return h_ge(4, (ushort*)number, (ushort*)v);
    }

    /// <summary>
    /// Adds in place, wrapping modulo 2^64, and returns the left operand so calls can be chained.
    /// </summary>
    internal static unsafe Bignum* BignumAdd(Bignum* number, Bignum* v)
    {
        h_add(4, (ushort*)number, (ushort*)v);
        return (Bignum*)number;
    }

    /// <summary>
    /// Subtracts in place with the same modulo-2^64 wrap.
    /// </summary>
    internal static unsafe Bignum* BignumSubtract(Bignum* number, Bignum* v)
    {
        h_sub(4, (ushort*)number, (ushort*)v);
        return (Bignum*)number;
    }

    internal static unsafe Bignum* BignumModulo(Bignum* number, Bignum* v)
    {
        h_mod(4, (ushort*)number, (ushort*)v);
        return (Bignum*)number;
    }

    /// <summary>
    /// The int parameter is never read; the value is incremented in place and returned.
    /// </summary>
    internal static unsafe Bignum* BignumIncrement(Bignum* number, int unused)
    {
        h_incr(4, (ushort*)number);
        return (Bignum*)number;
    }

    internal static unsafe Bignum* BignumDecrement(Bignum* number, int unused)
    {
        h_decr(4, (ushort*)number);
        return (Bignum*)number;
    }

    internal static unsafe void BignumShiftLeftOne(Bignum* number)
    {
        h_mul2(4, (ushort*)number);
    }

    internal static unsafe void BignumShiftRightOne(Bignum* number)
    {
        h_div2(4, (ushort*)number);
    }

    /// <summary>
    /// Positive n shifts left and negative n shifts right, one bit per call to the single-bit
    /// helpers, so the cost grows with |n|. Zero changes nothing. Bits pushed past either end are
    /// lost.
    /// </summary>
    internal static unsafe void BignumShift(Bignum* number, int n)
    {
        uint remainingRight;
        if(n > 0) {
            long remainingLeft = n;
            do {
              BignumShiftLeftOne(number);
              remainingLeft = remainingLeft - 1L;
            } while(remainingLeft > 0);
        } else {
            if(n < 0) {
                remainingRight = (uint)-n;
                do {
                  BignumShiftRightOne(number);
                  remainingRight = remainingRight - 1U;
                } while(remainingRight > 0U);
            }
        }
    }

    /// <summary>
    /// Inverts the lowest word and keeps bit 0, giving 1 for even and 0 for odd.
    /// </summary>
    internal static unsafe int BignumIsEven(Bignum* number)
    {
        return (ushort)~(ushort)*(ushort*)number & 1;
    }

    internal static unsafe int BignumIsOdd(Bignum* number)
    {
        return (int)*(ushort*)number & 1;
    }

    /// <summary>
    /// Sets the single int field to 0; ResetHasp does the same to an existing object.
    /// </summary>
    internal static unsafe BKHasp* ConstructHasp(BKHasp* hasp)
    {
        *(int*)hasp = 0;
        return hasp;
    }

    internal static unsafe void DestroyHasp(BKHasp* hasp)
    {
    }

    internal static unsafe int GetHaspValue(BKHasp* hasp)
    {
        return *(int*)hasp;
    }

    internal static unsafe void ResetHasp(BKHasp* hasp)
    {
        *(int*)hasp = 0;
    }

    /// <summary>
    /// Hands bxk the target together with the Bignums at byte offsets 12 and 4 of the object.
    /// DecryptBignum does the same with the same offsets, on a different object type.
    /// </summary>
    internal static unsafe void EncryptBignum(BKEncrypt* encrypt, Bignum* pBignum)
    {
        bxk(pBignum, (Bignum*)((byte*)encrypt + 12), (Bignum*)((byte*)encrypt + 4));
    }

    internal static unsafe void DecryptBignum(BKDecrypt* decrypt, Bignum* pBignum)
    {
        bxk(pBignum, (Bignum*)((byte*)decrypt + 12), (Bignum*)((byte*)decrypt + 4));
    }

    /// <summary>
    /// Picks a key type from how the byte at offset 2 of *pPrimaryId matches three slot entries in
    /// the license. The result is baseType, baseType + 1 or the default zero value, depending on
    /// which slot matches and on several per-slot conditions.
    /// </summary>
    internal static unsafe BKLicense.TKeyType GetKeyType(BKLicense* license, BKLicense.TKeyType baseType, uint* pPrimaryId, uint* pSecondaryId)
    {
        int slot;
        BKLicense.TKeyType keyType = default(BKLicense.TKeyType);
        byte* entry;
        // Only the third byte of the id is used, and only its bits 4 to 7 take part in the match.
        ushort primaryField = (byte)*(byte*)((long)pPrimaryId + 2L);

        slot = -1;
        entry = (byte*)license + 30;
        // Checks the ushort entries at license offsets 34, 38 and 42 in turn and stops at the
        // first one whose bits 4 to 7 equal those of primaryField. If none match, slot ends at 3,
        // and the && short-circuits so no fourth entry is read.
        do {
            slot = slot + 1;
            entry = entry + 4;
        } while (3 > slot && (ushort)((*(ushort*)entry ^ primaryField) & 240U) != 0U);
        // Slot 0 always gives baseType. Slot 1 needs the ushort at offset 32 to differ from
        // 0xFFFF. Slot 2 needs a non-null secondary id for which byo returns something other than
        // 0xFFFF. If a required test fails, the default value is returned.
        switch (slot)
        {
        case 0:
            keyType = baseType;
            break;
        case 1:
            if (65535 != *(ushort*)((byte*)license + 32))
                keyType = baseType;
            break;
        case 2:
            if ((nint)pSecondaryId != 0 && 65535U != byo(license, *(uint*)pSecondaryId, false))
                keyType = baseType;
            break;
        // No slot matched: baseType + 1 is chosen if offset 32 is not 0xFFFF, or else if offset 40
        // is not 0xFFFF and the secondary id passes the byo check.
        default:
            if (65535 != *(ushort*)((byte*)license + 32))
                keyType = baseType + 1;
            else if (65535 != *(ushort*)((byte*)license + 40) && (nint)pSecondaryId != 0 && 65535U != byo(license, *(uint*)pSecondaryId, false))
                keyType = baseType + 1;
            break;
        }
        return keyType;
    }

    /// <summary>
    /// Reverses size doubles in place by swapping from both ends toward the middle. With size 5,
    /// indexes 0 and 4 and then 1 and 3 are swapped, and index 2 stays put. A size of 1 or less
    /// changes nothing.
    /// </summary>
    internal static unsafe void ReverseBuffer(double* buffer, int size)
    {
        double* last;
        double* first;

        first = buffer;
        last = buffer + size - 1;
        uint remaining;
        int half = size / 2;
        if (0 < half)
        {
            remaining = (uint)half;
            do {
              double temp = *(double*)first;
              *(double*)first = *(double*)last;
              first = first + 1;
              *(double*)last = temp;
              last -= 1;
              remaining = remaining - 1U;
            } while (remaining > 0U);
        }
    }

    /// <summary>
    /// Returns the index of the largest absolute value. Because the test is strict, the first of
    /// equal peaks wins. If every value is zero, or size is 0 or less, the result is 0.
    /// </summary>
    internal static unsafe int FindPeakIndex(double* buffer, int size)
    {
        int index;
        double magnitude;
        int peakIndex;

        double peakMagnitude = 0;
        peakIndex = 0;
        index = 0;
        if(0 < size) {
            do {
              magnitude = System.Math.Abs(buffer[index]);
              if(magnitude > peakMagnitude) {
                peakMagnitude = magnitude;
                peakIndex = index;
              }
              index = index + 1;
            } while(index < size);
        }
        return peakIndex;
    }

    /// <summary>
    /// Finds the largest value, fits a parabola through it and its two neighbours, and returns the
    /// fractional index of the parabola's vertex, clamped to 0 to size - 1. The search starts from
    /// 0, so if no value is positive the peak is taken at index 0. Size must be at least 1, because
    /// the neighbour indexes are reduced modulo size.
    /// </summary>
    internal static unsafe double FindPeak(double* buffer, int size)
    {
        int nextIndex;
        int peakIndex;
        int previousIndex;
        int index;
        double last;
        double result;
        double clamped;
        double vertex;
        double nextWeight;
        double peakWeight;
        double previousWeight;
        double value;

        double maxValue = 0;
        peakIndex = 0;
        index = 0;
        if(0 < size) {
            do {
              value = buffer[index];
              if(value > maxValue) {
                maxValue = value;
                peakIndex = index;
              }
              index = index + 1;
            } while(index < size);
        }
        // Neighbour positions stay unwrapped as p - 1 and p + 1 for the fit. Only the values are
        // read from wrapped indexes, so a peak at either end uses the sample from the other end.
        previousIndex = peakIndex - 1;
        nextIndex = peakIndex + 1;
        // Lagrange weights: each value is divided by the product of its distances to the other two
        // positions, which gives denominators 2, -1 and 2.
        previousWeight = buffer[(previousIndex + size) % size] / ((previousIndex - nextIndex) * (double)(previousIndex - peakIndex));
        peakWeight = buffer[peakIndex] / ((peakIndex - nextIndex) * (double)(peakIndex - previousIndex));
        nextWeight = buffer[nextIndex % size] / ((nextIndex - previousIndex) * (double)(nextIndex - peakIndex));
        // Vertex of the quadratic formed by the weights. For buffer {1, 3, 2}, p = 1 and the
        // weights are 0.5, -3 and 1, so the vertex is (-6 + 1.5 + 1) / (-3) ≈ 1.1667.
        vertex = ((nextIndex + previousIndex) * peakWeight + (nextIndex + peakIndex) * previousWeight + (previousIndex + peakIndex) * nextWeight) / ((peakWeight + previousWeight + nextWeight) * 2);
        // With unwrapped neighbours the vertex can fall just outside the array, for example below
        // 0 when the peak is at index 0, so it is clamped to the valid index range.
        if(vertex < 0)
            clamped = 0;
        else
            clamped = vertex;
        last = size - 1;
        if(clamped > last) {
            result = last;
        } else {
            result = clamped;
        }
        return result;
    }

    /// <summary>
    /// Same peak search and parabola fit as FindPeak. It returns the parabola's height at the
    /// clamped vertex instead of the position.
    /// </summary>
    internal static unsafe double FindPeakValue(double* buffer, int size)
    {
        int nextIndex;
        int peakIndex;
        int previousIndex;
        int index;
        double last;
        double position;
        double clamped;
        double vertex;
        double nextWeight;
        double nextDenominator;
        double peakWeight;
        double peakDenominator;
        double previousWeight;
        double previousDenominator;
        double nextValue;
        double peakValue;
        double previousValue;
        double value;

        double maxValue = 0;
        peakIndex = 0;
        index = 0;
        if(0 < size) {
            do {
              value = buffer[index];
              if(value > maxValue) {
                maxValue = value;
                peakIndex = index;
              }
              index = index + 1;
            } while(index < size);
        }
        previousIndex = peakIndex - 1;
        nextIndex = peakIndex + 1;
        // Values at the neighbours wrap around the buffer ends, while the positions used below
        // stay p - 1 and p + 1.
        previousValue = buffer[(previousIndex + size) % size];
        peakValue = buffer[peakIndex];
        nextValue = buffer[nextIndex % size];
        previousDenominator = (previousIndex - nextIndex) * (double)(previousIndex - peakIndex);
        previousWeight = previousValue / previousDenominator;
        peakDenominator = (peakIndex - nextIndex) * (double)(peakIndex - previousIndex);
        peakWeight = peakValue / peakDenominator;
        nextDenominator = (nextIndex - previousIndex) * (double)(nextIndex - peakIndex);
        nextWeight = nextValue / nextDenominator;
        vertex = ((nextIndex + previousIndex) * peakWeight + (nextIndex + peakIndex) * previousWeight + (previousIndex + peakIndex) * nextWeight) / ((peakWeight + previousWeight + nextWeight) * 2);
        if(vertex < 0)
            clamped = 0;
        else
            clamped = vertex;
        last = size - 1;
        if(clamped > last) {
            position = last;
        } else {
            position = clamped;
        }
        // Evaluates the Lagrange quadratic at the clamped position. For {1, 3, 2} the position is
        // about 1.1667, and the three terms are 2.9167, -0.0694 and 0.1944, giving about 3.0417.
        return ((position - previousIndex) * peakValue * (position - nextIndex) / peakDenominator + (position - peakIndex) * previousValue * (position - nextIndex) / previousDenominator + (position - previousIndex) * nextValue * (position - peakIndex) / nextDenominator);
    }
}
