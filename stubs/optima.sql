-- Stand-in for the tables of Optima's company database that optimaEdi uses.
create table towary(id serial primary key,kod text,nazwa text,ean text,grupa int);
create table ceny(towar int,numer int,cena numeric);
create table stany(towar int,magazyn int,ilosc numeric);
create table kontrahenci(id serial primary key,kod text,telefon text);
create table dokumenty(id serial primary key,typ text,kontrahent int,numer text,zrodlo int,bufor boolean default true);
create table pozycje(id serial primary key,dokument int,towar int,ilosc numeric,cena numeric);
create table receptury(produkt int,skladnik int,ilosc numeric);
create table plany(kod text,ilosc numeric,termin date);
create table dekrety(data date,konto text,wn numeric,ma numeric,opis text);
create table rejestrvat(data date,kontrahent text,netto numeric,vat numeric);
create table zestawienia(konto text,wn numeric,ma numeric);
create table trwale(id serial primary key,nazwa text,wartosc numeric,stawka numeric,data date);
create table amortyzacja(trwaly int,rok int,miesiac int,kwota numeric);
create table delegacje(pracownik text,wyjazd date,powrot date,cel text,kwota numeric);
create table umowy(miesiac int,pracownik text,kwota numeric);
create table dodatki(lista int,typ int,pracownik text,kwota numeric);
