/* Stand-in for TalretecTrialUtil.dll, the ad-service decision for the viewer and docs installs.
   The ad service is not rebuilt here: no account is freemium and no viewer shows ads. */
#include <wchar.h>

__declspec(dllexport) int TalretecGetAccountType(const wchar_t *sid, wchar_t *json)
{
    return 0;
}

__declspec(dllexport) int TalretecIsViewerAds(const wchar_t *pid)
{
    return -1;
}
