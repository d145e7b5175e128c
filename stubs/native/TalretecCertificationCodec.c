/* Stand-in for TalretecCertificationCodec.dll, which writes the product licence into the
   installed AuthConfigInfo file. The licence writer is not rebuilt here: it always refuses. */
#include <wchar.h>

__declspec(dllexport) int WriteAuthConfig(const wchar_t *path, const wchar_t *element, const wchar_t *value, int key)
{
    return -1;
}
