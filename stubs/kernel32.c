/*
 * Remplaçant natif de kernel32 hors Windows : GetPrivateProfileString et
 * WritePrivateProfileString, pour les déclarations DllImport de src/BoiteOutils.Ini.cs.
 * Compilé par BoiteOutils.csproj en libkernel32.so à côté de BoiteOutils.dll.
 * Fichiers INI en texte simple : lignes [section] et lignes clef=valeur, noms comparés
 * sans tenir compte de la casse, lignes écrites terminées par CR LF comme sous Windows.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **lignes; int nombre; } Fichier;

static void Fichier_Ajouter(Fichier *f, int position, const char *texte)
{
    f->lignes = realloc(f->lignes, sizeof(char *) * (f->nombre + 1));
    memmove(f->lignes + position + 1, f->lignes + position, sizeof(char *) * (f->nombre - position));
    f->lignes[position] = strdup(texte);
    f->nombre++;
}

static void Fichier_Supprimer(Fichier *f, int position, int nombre)
{
    for (int i = position; i < position + nombre; i++) free(f->lignes[i]);
    memmove(f->lignes + position, f->lignes + position + nombre, sizeof(char *) * (f->nombre - position - nombre));
    f->nombre -= nombre;
}

static Fichier Fichier_Lire(const char *chemin)
{
    Fichier f = { NULL, 0 };
    FILE *flux = fopen(chemin, "rb");
    char *ligne = NULL;
    size_t capacite = 0;
    if (!flux) return f;
    while (getline(&ligne, &capacite, flux) >= 0)
    {
        ligne[strcspn(ligne, "\r\n")] = 0;
        Fichier_Ajouter(&f, f.nombre, ligne);
    }
    free(ligne);
    fclose(flux);
    return f;
}

static int Fichier_Ecrire(Fichier *f, const char *chemin)
{
    FILE *flux = fopen(chemin, "wb");
    if (!flux) return 0;
    for (int i = 0; i < f->nombre; i++) fprintf(flux, "%s\r\n", f->lignes[i]);
    return fclose(flux) == 0;
}

static void Fichier_Liberer(Fichier *f)
{
    Fichier_Supprimer(f, 0, f->nombre);
    free(f->lignes);
}

/* Copie le texte de debut à fin, sans ses blancs de tête et de fin, dans nom (tronqué à taille) */
static void Nettoyer(const char *debut, const char *fin, char *nom, int taille)
{
    while (debut < fin && isspace((unsigned char)*debut)) debut++;
    while (fin > debut && isspace((unsigned char)fin[-1])) fin--;
    int longueur = fin - debut < taille - 1 ? (int)(fin - debut) : taille - 1;
    memcpy(nom, debut, longueur);
    nom[longueur] = 0;
}

/* Nom de la section si la ligne est une ligne [section] */
static int EstSection(const char *ligne, char *nom)
{
    while (isspace((unsigned char)*ligne)) ligne++;
    const char *fin = strchr(ligne, ']');
    if (*ligne != '[' || !fin) return 0;
    Nettoyer(ligne + 1, fin, nom, 1024);
    return 1;
}

/* Nom de la clef et position de la valeur si la ligne est une ligne clef=valeur */
static const char *EstClef(const char *ligne, char *nom)
{
    const char *egal = strchr(ligne, '=');
    char section[1024];
    if (!egal || *ligne == ';' || EstSection(ligne, section)) return NULL;
    Nettoyer(ligne, egal, nom, 1024);
    return egal + 1;
}

/* Première ligne de la section après son en-tête (-1 si absente) et fin de la section */
static int ChercherSection(Fichier *f, const char *section, int *fin)
{
    char nom[1024];
    int debut = -1;
    for (int i = 0; i < f->nombre; i++)
        if (EstSection(f->lignes[i], nom))
        {
            if (debut >= 0) { *fin = i; return debut; }
            if (strcasecmp(nom, section) == 0) debut = i + 1;
        }
    *fin = f->nombre;
    return debut;
}

static int ChercherClef(Fichier *f, int debut, int fin, const char *clef)
{
    char nom[1024];
    for (int i = debut; i < fin; i++)
        if (EstClef(f->lignes[i], nom) && strcasecmp(nom, clef) == 0) return i;
    return -1;
}

/* Liste de noms, chacun suivi d'un NUL, puis un NUL de plus ; tronquée à la taille du tampon */
static int CopierListe(char *liste, int longueur, char *tampon, int taille)
{
    if (taille < 2) { if (taille == 1) tampon[0] = 0; return 0; }
    if (longueur + 1 > taille)
    {
        longueur = taille - 2;
        tampon[longueur + 1] = 0;
    }
    memcpy(tampon, liste, longueur);
    tampon[longueur] = 0;
    if (longueur == 0) tampon[1] = 0;
    return longueur;
}

int GetPrivateProfileString(const char *section, const char *clef, const char *defaut, char *tampon, int taille, const char *chemin)
{
    Fichier f = Fichier_Lire(chemin);
    char nom[1024], *liste = malloc(1);
    int longueur = 0, fin, debut = section ? ChercherSection(&f, section, &fin) : 0, resultat;

    if (!section || !clef)
    {
        for (int i = 0; section ? (debut >= 0 && i < fin - debut) : i < f.nombre; i++)
        {
            const char *ligne = f.lignes[debut + i];
            if (section ? EstClef(ligne, nom) == NULL : !EstSection(ligne, nom)) continue;
            liste = realloc(liste, longueur + strlen(nom) + 2);
            strcpy(liste + longueur, nom);
            longueur += strlen(nom) + 1;
        }
        resultat = CopierListe(liste, longueur, tampon, taille);
    }
    else
    {
        int ligne = debut >= 0 ? ChercherClef(&f, debut, fin, clef) : -1;
        const char *texte = ligne >= 0 ? EstClef(f.lignes[ligne], nom) : (defaut ? defaut : "");
        if (taille > 0) Nettoyer(texte, texte + strlen(texte), tampon, taille);
        resultat = taille > 0 ? (int)strlen(tampon) : 0;
    }
    free(liste);
    Fichier_Liberer(&f);
    return resultat;
}

/* Une valeur nulle signale un échec */
int WritePrivateProfileString(const char *section, const char *clef, const char *valeur, const char *chemin)
{
    if (!section) return 0;
    Fichier f = Fichier_Lire(chemin);
    size_t taille = strlen(section) + (clef ? strlen(clef) : 0) + (valeur ? strlen(valeur) : 0) + 3;
    char *ligne = malloc(taille);
    int fin, debut, position;

    debut = ChercherSection(&f, section, &fin);
    position = debut >= 0 && clef ? ChercherClef(&f, debut, fin, clef) : -1;

    if (!clef)
    {
        /* Une clef nulle supprime la section entière */
        if (debut >= 0) Fichier_Supprimer(&f, debut - 1, fin - debut + 1);
    }
    else if (!valeur)
    {
        /* Une valeur nulle supprime la clef */
        if (position >= 0) Fichier_Supprimer(&f, position, 1);
    }
    else
    {
        snprintf(ligne, taille, "%s=%s", clef, valeur);
        if (position >= 0)
        {
            free(f.lignes[position]);
            f.lignes[position] = strdup(ligne);
        }
        else if (debut >= 0)
        {
            /* Nouvelle clef après la dernière ligne non vide de la section */
            while (fin > debut && f.lignes[fin - 1][strspn(f.lignes[fin - 1], " \t")] == 0) fin--;
            Fichier_Ajouter(&f, fin, ligne);
        }
        else
        {
            snprintf(ligne, taille, "[%s]", section);
            Fichier_Ajouter(&f, f.nombre, ligne);
            snprintf(ligne, taille, "%s=%s", clef, valeur);
            Fichier_Ajouter(&f, f.nombre, ligne);
        }
    }
    int resultat = Fichier_Ecrire(&f, chemin);
    Fichier_Liberer(&f);
    free(ligne);
    return resultat;
}
