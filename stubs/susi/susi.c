/*
 * Stand-in for Susi.dll, the native library that drives the board's hardware: a plain simulated
 * board kept in memory, so that what the library writes it reads back. Mono loads it as
 * libSusi.so for [DllImport("Susi.dll")]. Only the functions that the project calls are here.
 *
 * The board: an Intel CPU of 1600 MHz whose throttling duty sets the running speed; a boot
 * counter and a run timer (counting minutes while it runs); a watchdog of 1 to 255 seconds;
 * eight GPIO pins (0-3 inputs, 4-5 configurable and inputs at first, 6-7 outputs) whose input
 * levels are read, as a number (bit n = pin n), from the file named by SUSI_STUB_GPIO_INPUT;
 * an Intel SMBus with devices at 7-bit addresses 0x50 and 0x69, 256 byte registers each; a
 * brightness of 0 to 250 and the screen on or off; voltage, temperature and fan readings that
 * follow the CPU speed and the screen.
 *
 * Calls return 0 on failure (the Available and SMBus scan and quick calls -1), and
 * SusiDllGetLastError then gives the code. Every call but the Init ones needs the library open.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <time.h>

#define ERR_NOT_OPEN 1        /* SusiDllInit or SusiInit not called */
#define ERR_PARAMETER 2       /* a null pointer, a value out of range, a pin or type not there */
#define ERR_NO_DEVICE 3       /* no SMBus device at the address */
#define ERR_NOT_RUNNING 4     /* the watchdog is triggered while stopped */

#define PINS_ALL 0xFFu
#define PINS_CONFIGURABLE 0x30u
#define IO_PIN_FULL 0x01u
#define IO_CONFIGURABLE 0x02u
#define IO_DIRECTION 0x20u

typedef struct {
    uint32_t dwOPFlag;
    int32_t isRunning;
    int32_t isAutorun;
    uint32_t dwTimeContinual;
    uint32_t dwTimeTotal;
} SSCORE_RUNTIMER;

static int open_count, last_error;
static int boot_enabled;
static uint32_t boot_count;
static int timer_running, timer_autorun;
static uint32_t timer_continual, timer_total;
static time_t timer_mark;
static uint32_t duty;                      /* throttling flag, 0 is full speed */
static const uint32_t max_speed = 1600;
static int wd_running;
static uint32_t direction = 0x3F;          /* bit set: input */
static uint32_t output_levels;
static const uint8_t smbus_address[2] = { 0x50, 0x69 };
static uint8_t smbus_registers[2][256];
static uint8_t smbus_pointer[2];
static uint8_t brightness = 120;
static int screen_on = 1;

static int fail(int code)
{
    last_error = code;
    return 0;
}

#define NEED_OPEN() do { if (!open_count) return fail(ERR_NOT_OPEN); } while (0)

int SusiDllGetLastError(void) { return last_error; }

int SusiDllInit(void)
{
    open_count++;
    return 1;
}

int SusiDllUnInit(void)
{
    NEED_OPEN();
    open_count--;
    return 1;
}

int SusiInit(void) { return SusiDllInit(); }
int SusiUnInit(void) { return SusiDllUnInit(); }

/* ---- CORE ---- */

int SusiCoreAvailable(void)
{
    return open_count ? 1 : (fail(ERR_NOT_OPEN), -1);
}

int SusiCoreAccessBootCounter(uint32_t mode, uint32_t flag, uint8_t *enable, uint32_t *value)
{
    NEED_OPEN();
    if (flag == 1 && enable) {
        if (mode)
            boot_enabled = *enable != 0;
        else
            *enable = (uint8_t)boot_enabled;
    } else if (flag == 2 && value) {
        if (mode)
            boot_count = *value;
        else
            *value = boot_count;
    } else {
        return fail(ERR_PARAMETER);
    }
    return 1;
}

/* While the timer runs, both times grow by the whole minutes gone since the last look. */
static void run_timer_tick(void)
{
    time_t now = time(NULL);
    uint32_t minutes = timer_running ? (uint32_t)((now - timer_mark) / 60) : 0;
    timer_continual += minutes;
    timer_total += minutes;
    timer_mark = timer_running ? timer_mark + 60 * (time_t)minutes : now;
}

int SusiCoreAccessRunTimer(uint32_t mode, SSCORE_RUNTIMER *rt)
{
    NEED_OPEN();
    if (!rt)
        return fail(ERR_PARAMETER);
    run_timer_tick();
    switch (rt->dwOPFlag) {
    case 1:
        if (mode) {
            if (!timer_running && rt->isRunning)
                timer_continual = 0;
            timer_running = rt->isRunning != 0;
        } else {
            rt->isRunning = timer_running;
        }
        break;
    case 2:
        if (mode) timer_autorun = rt->isAutorun != 0; else rt->isAutorun = timer_autorun;
        break;
    case 4:
        if (mode) timer_continual = rt->dwTimeContinual; else rt->dwTimeContinual = timer_continual;
        break;
    case 8:
        if (mode) timer_total = rt->dwTimeTotal; else rt->dwTimeTotal = timer_total;
        break;
    default:
        return fail(ERR_PARAMETER);
    }
    return 1;
}

int SusiCoreGetCpuVendor(uint32_t *value)
{
    NEED_OPEN();
    if (!value)
        return fail(ERR_PARAMETER);
    *value = 1; /* Intel */
    return 1;
}

int SusiCoreGetCpuMaxSpeed(uint32_t *value)
{
    NEED_OPEN();
    if (!value)
        return fail(ERR_PARAMETER);
    *value = max_speed;
    return 1;
}

/* Eighths of full speed that a duty flag gives: 0x10 enables throttling, bits 1-3 the level. */
static int duty_eighths(uint32_t flag)
{
    if (flag == 0)
        return 8;
    if ((flag & ~0x1Eu) != 0x00 || !(flag & 0x10))
        return -1;
    return (flag & 0x0E) ? (int)((flag & 0x0E) >> 1) : 4;
}

static int running_speed(void)
{
    return (int)max_speed * duty_eighths(duty) / 8;
}

int SusiCoreGetThrottlingSpeed(int32_t *value)
{
    NEED_OPEN();
    if (!value)
        return fail(ERR_PARAMETER);
    *value = running_speed();
    return 1;
}

int SusiCoreGetThrottlingDuty(uint32_t *flag)
{
    NEED_OPEN();
    if (!flag)
        return fail(ERR_PARAMETER);
    *flag = duty;
    return 1;
}

int SusiCoreSetThrottlingDuty(uint32_t flag)
{
    NEED_OPEN();
    if (duty_eighths(flag) < 0)
        return fail(ERR_PARAMETER);
    duty = flag;
    return 1;
}

/* ---- Watchdog (milliseconds) ---- */

int SusiWDAvailable(void)
{
    return open_count ? 1 : (fail(ERR_NOT_OPEN), -1);
}

int SusiWDGetRange(uint32_t *minimum, uint32_t *maximum, uint32_t *stepping)
{
    NEED_OPEN();
    if (!minimum || !maximum || !stepping)
        return fail(ERR_PARAMETER);
    *minimum = 1000;
    *maximum = 255000;
    *stepping = 1000;
    return 1;
}

int SusiWDSetConfig(uint32_t delay, uint32_t timeout)
{
    NEED_OPEN();
    if (timeout < 1000 || timeout > 255000 || delay > 255000)
        return fail(ERR_PARAMETER);
    wd_running = 1;
    return 1;
}

int SusiWDTrigger(void)
{
    NEED_OPEN();
    if (!wd_running)
        return fail(ERR_NOT_RUNNING);
    return 1;
}

int SusiWDDisable(void)
{
    NEED_OPEN();
    wd_running = 0;
    return 1;
}

/* ---- GPIO ---- */

static uint32_t input_levels(void)
{
    const char *name = getenv("SUSI_STUB_GPIO_INPUT");
    FILE *file = name ? fopen(name, "r") : NULL;
    unsigned long levels = 0;
    if (file) {
        if (fscanf(file, "%li", (long *)&levels) != 1)
            levels = 0;
        fclose(file);
    }
    return (uint32_t)levels;
}

static uint32_t count_bits(uint32_t bits)
{
    uint32_t n = 0;
    for (; bits; bits &= bits - 1)
        n++;
    return n;
}

int SusiIOAvailable(void)
{
    return open_count ? 1 : (fail(ERR_NOT_OPEN), -1);
}

int SusiIOCountEx(uint32_t *inCount, uint32_t *outCount)
{
    NEED_OPEN();
    if (!inCount || !outCount)
        return fail(ERR_PARAMETER);
    *inCount = count_bits(direction & PINS_ALL);
    *outCount = count_bits(~direction & PINS_ALL);
    return 1;
}

int SusiIOQueryMask(uint32_t flag, uint32_t *mask)
{
    NEED_OPEN();
    if (!mask)
        return fail(ERR_PARAMETER);
    switch (flag) {
    case IO_PIN_FULL: *mask = PINS_ALL; break;
    case IO_CONFIGURABLE: *mask = PINS_CONFIGURABLE; break;
    case IO_DIRECTION: *mask = direction; break;
    default: return fail(ERR_PARAMETER);
    }
    return 1;
}

int SusiIOReadMultiEx(uint32_t target, uint32_t *status)
{
    NEED_OPEN();
    if (!status || (target & ~PINS_ALL))
        return fail(ERR_PARAMETER);
    *status = ((input_levels() & direction) | (output_levels & ~direction)) & target;
    return 1;
}

int SusiIOWriteMultiEx(uint32_t target, uint32_t status)
{
    NEED_OPEN();
    if (target & ~(PINS_ALL & ~direction))
        return fail(ERR_PARAMETER); /* only output pins are written */
    output_levels = (output_levels & ~target) | (status & target);
    return 1;
}

int SusiIOSetDirectionMulti(uint32_t target, uint32_t *dirMask)
{
    NEED_OPEN();
    if (!dirMask || (target & ~PINS_CONFIGURABLE))
        return fail(ERR_PARAMETER);
    direction = (direction & ~target) | (*dirMask & target);
    return 1;
}

/* ---- SMBus: 7-bit addresses for the scan, 8-bit (address << 1) for the other calls ---- */

static int device(uint8_t address7)
{
    for (int i = 0; i < 2; i++)
        if (smbus_address[i] == address7)
            return i;
    return -1;
}

#define DEVICE_OR_FAIL(d, address) int d = device((uint8_t)((address) >> 1)); \
    do { NEED_OPEN(); if (d < 0) return fail(ERR_NO_DEVICE); } while (0)

int SusiSMBusAvailable(void)
{
    return open_count ? 1 : (fail(ERR_NOT_OPEN), -1); /* 1: an Intel controller */
}

int SusiSMBusScanDevice(uint8_t address7)
{
    if (!open_count)
        return fail(ERR_NOT_OPEN), -1;
    return device(address7) >= 0;
}

int SusiSMBusReadQuick(uint8_t address)
{
    int d = device((uint8_t)(address >> 1));
    if (!open_count || d < 0)
        return fail(open_count ? ERR_NO_DEVICE : ERR_NOT_OPEN), -1;
    return 1;
}

int SusiSMBusWriteQuick(uint8_t address)
{
    return SusiSMBusReadQuick(address);
}

int SusiSMBusSendByte(uint8_t address, uint8_t value)
{
    DEVICE_OR_FAIL(d, address);
    smbus_pointer[d] = value;
    return 1;
}

int SusiSMBusReceiveByte(uint8_t address, uint8_t *result)
{
    DEVICE_OR_FAIL(d, address);
    if (!result)
        return fail(ERR_PARAMETER);
    *result = smbus_registers[d][smbus_pointer[d]++];
    return 1;
}

int SusiSMBusReadByte(uint8_t address, uint8_t offset, uint8_t *result)
{
    DEVICE_OR_FAIL(d, address);
    if (!result)
        return fail(ERR_PARAMETER);
    *result = smbus_registers[d][offset];
    return 1;
}

int SusiSMBusWriteByte(uint8_t address, uint8_t offset, uint8_t value)
{
    DEVICE_OR_FAIL(d, address);
    smbus_registers[d][offset] = value;
    return 1;
}

int SusiSMBusReadWord(uint8_t address, uint8_t offset, uint16_t *result)
{
    DEVICE_OR_FAIL(d, address);
    if (!result)
        return fail(ERR_PARAMETER);
    *result = (uint16_t)(smbus_registers[d][offset] | smbus_registers[d][(uint8_t)(offset + 1)] << 8);
    return 1;
}

int SusiSMBusWriteWord(uint8_t address, uint8_t offset, uint16_t value)
{
    DEVICE_OR_FAIL(d, address);
    smbus_registers[d][offset] = (uint8_t)value;
    smbus_registers[d][(uint8_t)(offset + 1)] = (uint8_t)(value >> 8);
    return 1;
}

/* ---- I2C ---- */

int SusiIICAvailable(void)
{
    return open_count ? 3 : (fail(ERR_NOT_OPEN), -1); /* primary and SMBus controllers */
}

/* ---- Video control ---- */

int SusiVCAvailable(void)
{
    return open_count ? 3 : (fail(ERR_NOT_OPEN), -1); /* brightness and VGA control */
}

int SusiVCGetBrightRange(uint8_t *minimum, uint8_t *maximum, uint8_t *stepping)
{
    NEED_OPEN();
    if (!minimum || !maximum || !stepping)
        return fail(ERR_PARAMETER);
    *minimum = 0;
    *maximum = 250;
    *stepping = 10;
    return 1;
}

int SusiVCGetBright(uint8_t *value)
{
    NEED_OPEN();
    if (!value)
        return fail(ERR_PARAMETER);
    *value = brightness;
    return 1;
}

int SusiVCSetBright(uint8_t value)
{
    NEED_OPEN();
    if (value > 250)
        return fail(ERR_PARAMETER);
    brightness = value;
    return 1;
}

int SusiVCScreenOn(void)
{
    NEED_OPEN();
    screen_on = 1;
    return 1;
}

int SusiVCScreenOff(void)
{
    NEED_OPEN();
    screen_on = 0;
    return 1;
}

/* ---- Hardware monitor ---- */

#define VOLT_SUPPORT 0x5Du /* VCORE, V33, V50, V120, VBAT */
#define TEMP_SUPPORT 0x03u /* TCPU, TSYS */
#define FAN_SUPPORT 0x03u  /* FCPU, FSYS */

int SusiHWMAvailable(void)
{
    return open_count ? 1 : (fail(ERR_NOT_OPEN), -1);
}

/* A type of 0 with no value pointer asks for the support mask alone; otherwise the type is
 * one supported flag. */
static int check_type(uint32_t type, const void *value, uint32_t support)
{
    if (type == 0)
        return value == NULL;
    return value != NULL && (type & (type - 1)) == 0 && (type & support);
}

static float cpu_temperature(void)
{
    return 30.0f + 40.0f * running_speed() / max_speed;
}

static float system_temperature(void)
{
    return 28.0f + (screen_on ? brightness / 25.0f : 0.0f);
}

int SusiHWMGetVoltage(uint32_t type, float *value, uint32_t *support)
{
    NEED_OPEN();
    if (!check_type(type, value, VOLT_SUPPORT) || (type == 0 && !support))
        return fail(ERR_PARAMETER);
    if (support)
        *support = VOLT_SUPPORT;
    switch (type) {
    case 0x01: *value = 0.75f + 0.5f * running_speed() / max_speed; break;
    case 0x04: *value = 3.3f; break;
    case 0x08: *value = 5.0f; break;
    case 0x10: *value = 12.0f; break;
    case 0x40: *value = 3.0f; break;
    }
    return 1;
}

int SusiHWMGetTemperature(uint16_t type, float *value, uint16_t *support)
{
    NEED_OPEN();
    if (!check_type(type, value, TEMP_SUPPORT) || (type == 0 && !support))
        return fail(ERR_PARAMETER);
    if (support)
        *support = TEMP_SUPPORT;
    if (type == 1)
        *value = cpu_temperature();
    else if (type == 2)
        *value = system_temperature();
    return 1;
}

int SusiHWMGetFanSpeed(uint16_t type, uint16_t *value, uint16_t *support)
{
    NEED_OPEN();
    if (!check_type(type, value, FAN_SUPPORT) || (type == 0 && !support))
        return fail(ERR_PARAMETER);
    if (support)
        *support = FAN_SUPPORT;
    if (type == 1)
        *value = (uint16_t)(50.0f * cpu_temperature());
    else if (type == 2)
        *value = (uint16_t)(30.0f * system_temperature());
    return 1;
}
