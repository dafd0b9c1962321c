/*
 * Stand-in for the native rules plugin that the DllImport lines of src/TPP/ name (a plain
 * stand-in, not the game's rules): resources.
 *
 * The usable and processing counts are what the app sets. Resource ids fall into categories by
 * range: 0-4 materials (common, minor, precious metal, fuel, biotic), 5-15 plants, 16-23
 * vehicles, 24-27 walker gear, 28-35 placed weapons (28-32: emplacement gun east and west,
 * mortar, anti-air gun east and west), 36-38 parasites, 39 the nuclear weapon. A sale takes
 * 1 up to the usable count and pays the registered baseSalePrice for each, the GMP capped at
 * 999999990. The containers of a cluster hold a seventh of each material, split white, red and
 * yellow by the ContainerParam rates, each container holding its registered amount.
 */
#include <stdio.h>
#include "native.h"

#define RESOURCE_MATERIAL_COUNT 5
#define RESOURCE_PLACEMENT_FIRST 28
#define RESOURCE_NUCLEAR 39

static int32_t usable[256], processing[256];
static int usable_end, processing_end;      /* one past the highest id that was set */

void resource_reset(void)
{
    for (int i = 0; i < 256; i++) usable[i] = processing[i] = 0;
    usable_end = processing_end = 0;
}

static uint8_t category(uint8_t id)
{
    static const uint8_t first[] = { 0, 5, 16, 24, 28, 36, 39, 40 };
    for (uint8_t c = 0; c < 7; c++)
        if (id >= first[c] && id < first[c + 1]) return c;
    return 255;
}

static const char *name(uint8_t id, char *buf, int size)
{
    static const char *const materials[] = { "Common Metal", "Minor Metal", "Precious Metal", "Fuel Resource", "Biotic Resource" };
    static const char *const placements[] = { "Emplacement Gun East", "Emplacement Gun West", "Mortar",
                                              "Anti-Air Gun East", "Anti-Air Gun West" };
    static const char *const categories[] = { "Material", "Plant", "Vehicle", "Walker Gear", "Placement", "Parasite", "Nuclear" };
    if (id < RESOURCE_MATERIAL_COUNT) return materials[id];
    if (id >= RESOURCE_PLACEMENT_FIRST && id < RESOURCE_PLACEMENT_FIRST + 5) return placements[id - RESOURCE_PLACEMENT_FIRST];
    if (id == RESOURCE_NUCLEAR) return "Nuclear Weapon";
    uint8_t c = category(id);
    snprintf(buf, size, "%s %u", c < 7 ? categories[c] : "Resource", id);
    return buf;
}

EXPORT int32_t NtvGetResourceUsableCount(uint8_t id) { return usable[id]; }
EXPORT void NtvSetResourceUsableCount(uint8_t id, int32_t n)
{
    usable[id] = n < 0 ? 0 : n;
    if (id >= usable_end) usable_end = id + 1;
}
EXPORT int32_t NtvGetResourceProcessingCount(uint8_t id) { return processing[id]; }
EXPORT void NtvSetResourceProcessingCount(uint8_t id, int32_t n)
{
    processing[id] = n < 0 ? 0 : n;
    if (id >= processing_end) processing_end = id + 1;
}

/* Writes the usable count of every id up to the highest one set or registered (the caller's buffer holds 128). */
EXPORT uint8_t NtvGetAllResourceUsableCount(int32_t *out)
{
    int n = usable_end;
    for (int id = 0; id < 256; id++) if (tables.has_resource[id] && id >= n) n = id + 1;
    if (n > 128) n = 128;
    for (int id = 0; id < n; id++) out[id] = usable[id];
    return (uint8_t)n;
}

/* Writes the processing count of every material and of any other id set (the caller's buffer holds 16). */
EXPORT uint8_t NtvGetAllMaterialProcessingCount(int32_t *out)
{
    int n = processing_end > RESOURCE_MATERIAL_COUNT ? processing_end : RESOURCE_MATERIAL_COUNT;
    if (n > 16) n = 16;
    for (int id = 0; id < n; id++) out[id] = processing[id];
    return (uint8_t)n;
}

EXPORT BOOL NtvCanPayResourceCost(uint8_t id, int32_t n) { return n >= 0 && n <= usable[id]; }
EXPORT void NtvPayResourceCost(uint8_t id, int32_t n) { if (NtvCanPayResourceCost(id, n)) usable[id] -= n; }

EXPORT BOOL NtvCanSaleResource(uint8_t id, int32_t n) { return n >= 1 && n <= usable[id]; }
EXPORT void NtvSaleResource(uint8_t id, int32_t n)
{
    if (!NtvCanSaleResource(id, n)) return;
    usable[id] -= n;
    gmp_add((int64_t)tables.resource[id].base_sale_price * n);
}

EXPORT uint64_t NtvGetResourceNameLangMessageId(uint8_t id)
{
    char buf[64];
    return text_code(name(id, buf, sizeof buf));
}

EXPORT uint64_t NtvGetResourceInfoLangMessageId(uint8_t id)
{
    char buf[64];
    return text_codef("%s: sells for %d GMP", name(id, buf, sizeof buf), tables.resource[id].base_sale_price);
}

EXPORT uint64_t NtvGetBeforeResourceIconTexturePathId(uint8_t id, BOOL before)
{
    return text_codef("ui/resource/res_%03u%s_icon.ftex", id, before ? "_raw" : "");
}

EXPORT uint64_t NtvGetBeforeResourceImageTexturePathId(uint8_t id, BOOL before)
{
    return text_codef("ui/resource/res_%03u%s_image.ftex", id, before ? "_raw" : "");
}

EXPORT uint8_t NtvResourceIdToResourceCategory(uint8_t id) { return category(id); }
EXPORT void NtvGetResourceParam(ResourceParam *out, uint8_t id) { *out = tables.resource[id]; }

static uint8_t containers(int32_t amount, int32_t per_container)
{
    if (amount <= 0 || per_container <= 0) return 0;
    int32_t n = (amount + per_container - 1) / per_container;
    return n > 255 ? 255 : (uint8_t)n;
}

EXPORT void NtvCreateMbsContainerParam2(MbsContainerCountParam *out, uint8_t cluster_category)
{
    static const int container_row[] = { 2, 3, 4, 0, 1 };   /* ContainerParam rows: fuel, biotic, common, minor, precious */
    const ContainerParam *cp = &tables.container;
    *out = (MbsContainerCountParam){0};
    for (int r = 0; r < RESOURCE_MATERIAL_COUNT && cluster_category < 7; r++) {
        int32_t all = usable[r], share = all / 7 + (cluster_category < all % 7);
        int32_t red = share * cp->red_rate / 100, yellow = share * cp->yellow_rate / 100;
        int32_t amount[3] = { share - red - yellow, red, yellow };
        for (int c = 0; c < 3; c++) {
            out->count[r][c] = containers(amount[c], cp->per_container[container_row[r]][c]);
            out->total += out->count[r][c];
        }
    }
    if (cluster_category == 0) out->nuclear = usable[RESOURCE_NUCLEAR] > 255 ? 255 : (uint8_t)usable[RESOURCE_NUCLEAR];
}

/* The placed weapons of each kind (resources 28-32) spread over the special and three common platforms. */
EXPORT void NtvCreateMbsPlacementParam(MbsPlacementCountParam *out)
{
    *out = (MbsPlacementCountParam){0};
    for (int k = 0; k < 5; k++) {
        int32_t n = usable[RESOURCE_PLACEMENT_FIRST + k];
        for (int p = 0; p < 4; p++) {
            int32_t c = n / 4 + (p < n % 4);
            out->count[k][p] = c > 255 ? 255 : (uint8_t)c;
            out->total += out->count[k][p];
        }
    }
}
