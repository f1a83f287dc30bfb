/*
 * Stand-in for Windows' iphlpapi.dll: GetExtendedTcpTable for the IPv4 owner-pid table
 * (TCP_TABLE_OWNER_PID_ALL), filled from Linux's /proc/net/tcp, with each socket's owning pid
 * found through the socket inodes under /proc/<pid>/fd. Mono maps iphlpapi.dll to this library
 * through BrasaTec.Common.dll.config.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>

#define NO_ERROR 0
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define TCP_TABLE_OWNER_PID_ALL 5
#define AF_INET_WINDOWS 2

typedef struct {
	uint32_t state, localAddr, localPort, remoteAddr, remotePort, owningPid;
} TcpRow;

/* Linux's TCP states (1..11) in the order of Windows' MIB_TCP_STATE values. */
static const uint32_t windowsState[] = { 0, 5, 3, 4, 6, 7, 11, 1, 8, 10, 2, 9 };

static uint32_t pidOfInode(unsigned long inode)
{
	char wanted[64], path[300], link[64];
	DIR *proc = opendir("/proc");
	struct dirent *p;
	uint32_t pid = 0;
	snprintf(wanted, sizeof wanted, "socket:[%lu]", inode);
	while (proc && !pid && (p = readdir(proc))) {
		if (p->d_name[0] < '1' || p->d_name[0] > '9')
			continue;
		snprintf(path, sizeof path, "/proc/%s/fd", p->d_name);
		DIR *fds = opendir(path);
		struct dirent *f;
		while (fds && !pid && (f = readdir(fds))) {
			snprintf(path, sizeof path, "/proc/%s/fd/%s", p->d_name, f->d_name);
			ssize_t n = readlink(path, link, sizeof link - 1);
			if (n > 0) {
				link[n] = 0;
				if (!strcmp(link, wanted))
					pid = (uint32_t)atoi(p->d_name);
			}
		}
		if (fds)
			closedir(fds);
	}
	if (proc)
		closedir(proc);
	return pid;
}

static int compareRows(const void *a, const void *b)
{
	const TcpRow *x = a, *y = b;
	uint32_t kx[] = { ntohl(x->localAddr), ntohs((uint16_t)x->localPort), ntohl(x->remoteAddr), ntohs((uint16_t)x->remotePort) };
	uint32_t ky[] = { ntohl(y->localAddr), ntohs((uint16_t)y->localPort), ntohl(y->remoteAddr), ntohs((uint16_t)y->remotePort) };
	for (int i = 0; i < 4; i++)
		if (kx[i] != ky[i])
			return kx[i] < ky[i] ? -1 : 1;
	return 0;
}

uint32_t GetExtendedTcpTable(void *pTcpTable, uint32_t *pdwSize, int bOrder, uint32_t ulAf, int tableClass, uint32_t reserved)
{
	(void)reserved;
	if (!pdwSize || ulAf != AF_INET_WINDOWS || tableClass != TCP_TABLE_OWNER_PID_ALL)
		return ERROR_INVALID_PARAMETER;

	TcpRow *rows = NULL;
	size_t count = 0, capacity = 0;
	char line[512];
	FILE *tcp = fopen("/proc/net/tcp", "r");
	if (tcp && fgets(line, sizeof line, tcp)) {
		unsigned int localAddr, localPort, remoteAddr, remotePort, state;
		unsigned long inode;
		while (fgets(line, sizeof line, tcp)) {
			if (sscanf(line, " %*d: %8X:%4X %8X:%4X %2X %*X:%*X %*X:%*X %*X %*u %*u %lu",
					&localAddr, &localPort, &remoteAddr, &remotePort, &state, &inode) != 6 || state > 11)
				continue;
			if (count == capacity) {
				capacity = capacity ? capacity * 2 : 64;
				rows = realloc(rows, capacity * sizeof *rows);
			}
			/* /proc prints the address as the 32-bit word in memory, which is network order. */
			rows[count].state = windowsState[state];
			rows[count].localAddr = localAddr;
			rows[count].localPort = htons((uint16_t)localPort);
			rows[count].remoteAddr = remoteAddr;
			rows[count].remotePort = htons((uint16_t)remotePort);
			rows[count].owningPid = inode ? pidOfInode(inode) : 0;
			count++;
		}
	}
	if (tcp)
		fclose(tcp);

	uint32_t needed = (uint32_t)(sizeof(uint32_t) + count * sizeof(TcpRow));
	uint32_t result = NO_ERROR;
	if (!pTcpTable || *pdwSize < needed) {
		result = ERROR_INSUFFICIENT_BUFFER;
	} else {
		if (bOrder)
			qsort(rows, count, sizeof *rows, compareRows);
		*(uint32_t *)pTcpTable = (uint32_t)count;
		if (count)
			memcpy((uint32_t *)pTcpTable + 1, rows, count * sizeof(TcpRow));
	}
	*pdwSize = needed;
	free(rows);
	return result;
}
