/*
 * STAND-IN (licence): the protection entry points that ProtectionGuard imports from the native
 * IxvoRix.dll. That native library is not part of the sources; this stand-in always refuses:
 * no protection state, no registration, no activation, no valid code or key, no trial, and
 * neutral (zero) file checksums. Built into libIxvoRixNative.so next to PrideRia.exe, which maps
 * IxvoRix.dll's imports onto it (PrideRia.exe.config).
 */
#include <limits.h>

typedef void (*ResultHandler)(short result);

void Sinteg(const char *modulePath, int cFileChecksum, int cLocalFileChecksum, ResultHandler res)
{
    res(0);
}

void Xinteg(const char *modulePath, int *pFileChecksum, int *pLocalFileChecksum)
{
    *pFileChecksum = 0;
    *pLocalFileChecksum = 0;
}

void Rinteg(const char *modulePath, int *rFileChecksum, int *rLocalFileChecksum)
{
    *rFileChecksum = 0;
    *rLocalFileChecksum = 0;
}

/* InitSecurity */
void sEcNZjh8(void *hwnd, const char *iniFile, const char *section) {}

/* SecTimeWinIni */
void y95kNuF9(void) {}

/* FProtOk: not protected-ok */
short JhCZ5VJA(void) { return 0; }

/* FPIniWeight: no registration flag is set */
void v4GEQZWu(short step, short *freeze) { *freeze = 0; }

/* GetRegistrationName, SaveRegistrationName: no registration name */
void j9AZzXTj(const char *name1, const char *name2) {}
void Ktntx9GC(const char *name1, const char *name2) {}

/* GetVersionCodes: not registered */
void JmtT6MRm(int *registered, int *kind) { *registered = 0; *kind = 0; }

/* ComputeCode: codes never valid */
short EyHvrja2(int ofs0Lo, int ofs0Hi, int ofs1Lo, int ofs1Hi) { return 0; }

/* ValidateKey: key never valid */
short xvuJy4NY(short size, const char *userName, const char *equi) { return -1; }

/* ActivateProduct: never returns the caller's random value, which is below INT_MAX */
int bj4UzoAw(const char *checkConstrLic, const char *fpLic, int valThresh) { return INT_MAX; }

/* CheckForFingerprintFile: none */
int hSRU7pmq(const char *fingerprintPath) { return 0; }

/* CreateNewBinFile: no licence file is created */
long long DwvtSsoX(const char *fingerprintPath, const char *progName, int addDateTime) { return 0; }

/* closeCheckFile: no trial */
int jk5U0L8Y(void) { return 0; }
