/* Stand-in for the phone's coredll.dll (a device: the HAL of Windows Mobile).
   Only KernelIoControl with IOCTL_HAL_GET_DEVICEID, which FormMain.GetDeviceID calls.
   The ID is this machine's /etc/machine-id (its hex digits as bytes), or its host name where
   that is missing: the first half is the preset ID, the second half the platform ID. */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define IOCTL_HAL_GET_DEVICEID 0x01010050
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INSUFFICIENT_BUFFER 122

static int machine_id(unsigned char *id, int max)
{
	int n = 0;
	FILE *f = fopen("/etc/machine-id", "r");
	if (f) {
		while (n < max && fscanf(f, "%2hhx", &id[n]) == 1)
			n++;
		fclose(f);
	}
	if (n == 0 && gethostname((char *)id, max) == 0)
		n = strlen((char *)id);
	return n;
}

int KernelIoControl(int code, void *in, int inSize, unsigned char *out, int outSize, int *returned)
{
	unsigned char id[64] = {0};
	int n, need, head[5];
	if (code != IOCTL_HAL_GET_DEVICEID) {
		errno = ERROR_NOT_SUPPORTED;
		return 0;
	}
	n = machine_id(id, sizeof id - 1);
	need = 20 + n;
	if (outSize < need) {
		if (outSize >= 4)
			memcpy(out, &need, 4);
		errno = ERROR_INSUFFICIENT_BUFFER;
		return 0;
	}
	head[0] = need;
	head[1] = 20;
	head[2] = n / 2;
	head[3] = 20 + n / 2;
	head[4] = n - n / 2;
	memcpy(out, head, 20);
	memcpy(out + 20, id, n);
	*returned = need;
	return 1;
}
