insert into kontrahenci(kod,telefon) values('ABC','500100200'),('XYZ',null);
insert into towary(kod,nazwa,ean,grupa) values('T1','Mleko','5901',1),('T2','Chleb','5902',1),('T3','Maka','5903',2);
insert into ceny values(1,1,2.50),(2,1,4),(3,1,1.20),(1,2,3);
insert into stany values(1,1,10),(2,1,0),(3,1,7);
insert into receptury values(2,3,0.5),(2,1,0.2);
insert into dokumenty(typ,kontrahent,numer) values('ZK',1,'Z1'),('SRS',1,'S1'),('PW',2,'PW1');
insert into pozycje(dokument,towar,ilosc,cena) values(1,1,15,2.5),(1,2,3,4),(2,1,1,2.5),(2,3,2,1.2),(3,2,10,0);
insert into plany values('T9',1,null);
insert into trwale(nazwa,wartosc,stawka,data) values('Auto',12000,20,'2025-01-10'),('Laptop',6000,30,'2026-10-05');
insert into symbole values('M1','T1');
insert into uprawnienia values('ADMIN','wszystko');
create table wywolania(t text);
create procedure loguj(t text default 'schemat') language sql as $$insert into wywolania values(t)$$;
insert into schematy values(1,'Zdalne','Host=127.0.0.1;UID=optima;PWD=optima;DB=zdalna','select kod,nazwa from towary','towary','loguj',''),
(2,'Etykiety','','select kod,nazwa from towary where kod=@p0','','','^XA^FD{kod} {nazwa} {user}^XZ');
