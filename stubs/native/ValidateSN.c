/* Stand-in for ValidateSN.dll, the product's serial-number check. The real check is not
   rebuilt here: both calls always refuse (non-zero), so no serial passes. */
#include <wchar.h>

__declspec(dllexport) int IsValidSerialNum(const wchar_t *pidKey, const wchar_t *packageType, const wchar_t *productType)
{
    return 1;
}

__declspec(dllexport) int GetPID(const wchar_t *pidKey, const wchar_t *packageType, const wchar_t *productType, wchar_t *productId)
{
    return 1;
}
