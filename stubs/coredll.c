/* Stands in for coredll.dll (Windows CE) as libcoredll.so: PlaySound and SetDevicePower, each
   printing one line that says what it was asked. Mono passes the strings as UTF-8. */
#include <stdio.h>
#include <string.h>

int PlaySound(const char *sound, void *hmod, int flags)
{
    char path[4096] = "";
    FILE *f;
    char *c;
    (void)hmod;
    if (sound) strncpy(path, sound, sizeof path - 1);
    for (c = path; *c; c++)  /* CE paths use '\' */
        if (*c == '\\') *c = '/';
    f = fopen(path, "rb");
    printf("coredll: PlaySound(\"%s\", flags 0x%x)%s\n", sound ? sound : "", flags, f ? "" : ": cannot open");
    fflush(stdout);
    if (f) fclose(f);
    return f != NULL;
}

int SetDevicePower(const char *device, int flags, int state)
{
    printf("coredll: SetDevicePower(\"%s\", flags 0x%x, state D%d)\n", device ? device : "", flags, state);
    fflush(stdout);
    return 0;
}
