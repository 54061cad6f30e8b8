create table schematy(id int primary key,nazwa text,polaczenie text,zapytanie text,tabela text,procedura text,szablon text);
create table symbole(symbol text primary key,kod text);
create table uprawnienia(operator text primary key,prawa text);
create function towar(text) returns int language sql as
$$select id from towary where kod=coalesce((select kod from symbole where symbol=$1),$1) or ean=$1 limit 1$$;
